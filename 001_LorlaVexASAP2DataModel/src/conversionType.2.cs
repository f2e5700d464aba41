namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// The implicit values 0 to 4 follow the declaration order.
    /// </summary>
    public enum ConversionType
    {
        /// <summary>
        /// for axis interpolation 
        /// </summary>
        TAB_INTP,
        /// <summary>
        /// for lookups 
        /// </summary>
        TAB_NOINTP,
        /// <summary>
        /// for lookups with verbal representation 
        /// </summary>
        TAB_VERB,
        /// <summary>
        /// To be used only with linear conversion! 
        /// Syntax: [Numerator1] [Numerator 2] [Denominator1] [Denominator 2] 
        /// </summary>
        RAT_FUNC,
        /// <summary>
        /// defines format specification 
        /// </summary>
        FORM,
    }
}
