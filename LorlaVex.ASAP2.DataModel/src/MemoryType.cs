using System;

namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Physical memory kind of a segment. MemorySegment defaults to FLASH.
    /// Explicit values 0 to 9 keep numeric codes stable if the members are reordered.
    /// </summary>
    public enum MemoryType
    {
        /// <summary>
        /// RAM segment 
        /// Random Access Memory
        /// </summary>
        RAM = 0,
        /// <summary>
        /// EEPROM segment 
        /// </summary>
        EEPROM = 1,
        /// <summary>
        /// EPROM segment 
        /// Erasable Programmable ROM
        /// </summary>
        EPROM = 2,
        /// <summary>
        /// ROM segment. Only 0x000 to (FLASH_SIZE - 1) will be erased (Read From Flash). 
        /// Read Only Memory
        /// </summary>
        ROM = 3,
        /// <summary>
        /// Register segment 
        /// </summary>
        REGISTER = 4,
        /// <summary>
        /// Flash Memory (0x000xFFFF startAddress are mapped directly to the flash address space ) No erase will be performed. - Direct Program to Flash 
        /// Flash ROM
        /// </summary>
        FLASH = 5,
        /// <summary>
        /// no information available
        /// </summary>
        NONE = 6,
        /// <summary>
        /// Extenal Random Access Memory
        /// </summary>
        ERAM = 7,
        /// <summary>
        /// Shadow Random Access Memory
        /// </summary>
        SRAM = 8,
        /// <summary>
        /// Description of the actual implementation of a PROM, e.g. a PROM as 28-pin Flash-EPROM TSOP1 with 20 Volt write access
        /// </summary>
        TYPE = 9
    }
}
