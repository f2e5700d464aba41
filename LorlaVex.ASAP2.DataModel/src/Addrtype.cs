namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// How a record layout entry is addressed.
    /// Declaration order sets the underlying values 0 to 4, so reordering changes stored numeric
    /// values.
    /// </summary>
    public enum Addrtype
    {
        /// <summary>
        /// 8-bit addressing mode (1-byte addressing)
        /// </summary>
        PBYTE,
        /// <summary>
        /// 16-bit addressing mode (2-byte addressing)
        /// </summary>
        PWORD,
        /// <summary>
        /// 32-bit addressing mode (4-byte addressing)
        /// </summary>
        PLONG,
        /// <summary>
        /// Direct addressing mode, e.g. for MEASUREMENTs in an SRAM address or EEPROM address area
        /// </summary>
        DIRECT,
        NO
    }
}
