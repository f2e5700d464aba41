namespace LorlaVex.ASAP2.DataModel

{
    /// <summary>
    /// Byte order of stored values; the model accepts any of these.
    /// </summary>
    public enum ByteOrder

    {

        MSB_LAST,

        MSB_FIRST,

        LITTLE_ENDIAN

    }

}
