namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Byte order of stored values; the model accepts any of these.
    /// Keep the two names as written, since the enum name text is what is parsed and serialised.
    /// </summary>
    public enum ByteOrder
    {
        /// <summary>
        /// MSB (most significant byte) First. According to Motorola CPU. Corresponds to BIG_ENDIAN 
        /// </summary>
        MSB_FIRST,
        /// <summary>
        /// MSB (most significant byte) Last. According to Intel CPU. Corresponds to LITTLE_ENDIAN 
        /// </summary>
        MSB_LAST,
        LITTLE_ENDIAN
    }
}
