using System;

namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Physical memory kind of a segment. MemorySegment defaults to FLASH.
    /// </summary>
    public enum MemoryType
    {
        /// <summary>
        /// no information available
        /// </summary>
        NONE,
        /// <summary>
        /// Flash ROM
        /// </summary>
        FLASH,
        /// <summary>
        /// Erasable Programmable ROM
        /// </summary>
        EPROM,
        /// <summary>
        /// Random Access Memory
        /// </summary>
        RAM,
        /// <summary>
        /// Extenal Random Access Memory
        /// </summary>
        ERAM,
        /// <summary>
        /// Read Only Memory
        /// </summary>
        ROM,
        /// <summary>
        /// Shadow Random Access Memory
        /// </summary>
        SRAM,
        /// <summary>
        /// Description of the actual implementation of a PROM, e.g. a PROM as 28-pin Flash-EPROM TSOP1 with 20 Volt write access
        /// </summary>
        TYPE
    }
}
