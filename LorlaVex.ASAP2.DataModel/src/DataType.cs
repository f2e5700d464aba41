namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Data types of stored values; the member order sets their numeric values.
    /// The widths are 8, 16, 32 and 64 bits, signed and unsigned in pairs. Members have the
    /// implicit values 0 to 12.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Unsigned char (8-bit) 
        /// </summary>
        UBYTE,
        /// <summary>
        /// Signed char (8-bit) 
        /// </summary>
        SBYTE,
        /// <summary>
        /// Unsigned short (16-bit) 
        /// </summary>
        UWORD,
        /// <summary>
        /// Signed short (16-bit) 
        /// </summary>
        SWORD,
        /// <summary>
        /// Unsigned long (32-bit) 
        /// </summary>
        ULONG,
        /// <summary>
        /// Signed long (32-bit) 
        /// </summary>
        SLONG,
        /// <summary>
        /// Floating point (32-bit), defined according to IEEE 754-1985 
        /// </summary>
        FLOAT32_IEEE,
        /// <summary>
        /// Floating point (64-bit), defined according to IEEE 754-1985 
        /// </summary>
        FLOAT64_IEEE,
        BYTE,
        WORD,
        LONG,
        FLOAT32,
        DOUBLE
    }
}
