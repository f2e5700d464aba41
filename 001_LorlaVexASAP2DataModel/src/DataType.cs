namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Data types of stored values; the member order sets their numeric values.
    /// </summary>
    public enum DataType
    {
        BYTE,
        UBYTE,
        SBYTE,
        WORD,
        UWORD,
        SWORD,
        LONG,
        ULONG,
        SLONG,
        FLOAT32,
        DOUBLE
    }
}
