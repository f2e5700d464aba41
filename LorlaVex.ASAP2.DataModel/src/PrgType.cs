namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Values from CODE on are the segment forms. The PRG_ values are the forms
    /// MemoryLayout stores.
    /// The explicit values 0 to 10 are fixed. Values 0 to 2 are kept so that older files still
    /// parse, even though the comments mark them obsolete or reserved.
    /// </summary>
    public enum PrgType
    {
        /// <summary>
        /// Obsolete: Segment needs to be erased and is flashed with prg_code (not used anymore since OD version 1.5.0) 
        /// </summary>
        PRG_CODE = 0,
        /// <summary>
        /// Obsolete: Segment needs to be erased and is flashed with prg_data (not used anymore since OD version 1.5.0) 
        /// </summary>
        PRG_DATA = 1,
        /// <summary>
        /// Reserved: Segment is not flashed/erased (not used anymore since OD version 1.5.0) 
        /// </summary>
        PRG_RESERVED = 2,
        /// <summary>
        /// Code: Segment needs to be erased and is flashed with code 
        /// </summary>
        CODE = 3,
        /// <summary>
        /// Data: Segment needs to be erased and is flashed with data. 
        /// </summary>
        DATA = 4,
        /// <summary>
        /// Offline_data: Segment is flashed, but no erase will be performed (nonvolatile memory). Nonvolatile part of variables that are backed up by battery should be flashed in offline_data segment, rather than in the data segment. FLASH in the fabbr section of the header tells if the segments is in flash (yes) or EEPROM, both flash and EEPROM are nonvolatile memory (occasional case that the MEMORY_LAYOUT is in flash). 
        /// </summary>
        OFFLINE_DATA = 5,
        /// <summary>
        /// Variables: Segment is not flashed, but initialized data will be written to the address range. 
        /// </summary>
        VARIABLES = 6,
        /// <summary>
        /// Server a randomly access memory: Segment is not flashed. May contain uninitialized data. 
        /// </summary>
        SERAM = 7,
        /// <summary>
        /// Reserved: Segment is not flashed. 
        /// </summary>
        RESERVED = 8,
        /// <summary>
        /// Calibration Variables: Segment needs to be erased and is flashed with code. Code location where variables are stored in compile time and characteristics maps tables etc. are stored. 
        /// </summary>
        CALIBRATION_VARIABLES = 9,
        /// <summary>
        /// Excluded from flash: Segment needs not to be programmed on the target, it may be skipped when generating the flash data dongle (e.g. ODX file can contain additional segments to document the full memory content, but not flash the target). 
        /// </summary>
        EXCLUDED_FROM_FLASH = 10,
    }
}
