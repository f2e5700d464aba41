namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Explicit values 0 to 5 keep numeric codes stable if the members are reordered.
    /// </summary>
    public enum MemoryType
    {
        /// <summary>
        /// RAM segment 
        /// </summary>
        RAM = 0,
        /// <summary>
        /// EEPROM segment 
        /// </summary>
        EEPROM = 1,
        /// <summary>
        /// EPROM segment 
        /// </summary>
        EPROM = 2,
        /// <summary>
        /// ROM segment. Only 0x000 to (FLASH_SIZE - 1) will be erased (Read From Flash). 
        /// </summary>
        ROM = 3,
        /// <summary>
        /// Register segment 
        /// </summary>
        REGISTER = 4,
        /// <summary>
        /// Flash Memory (0x000xFFFF startAddress are mapped directly to the flash address space ) No erase will be performed. - Direct Program to Flash 
        /// </summary>
        FLASH = 5,
    }
}
