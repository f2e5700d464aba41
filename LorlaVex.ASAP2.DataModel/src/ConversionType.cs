namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// How a CompuMethod converts values; CompuVtab always uses TAB_VERB.
    /// The implicit values 0 to 6 follow the declaration order.
    /// </summary>
    public enum ConversionType
    {
        /// <summary>
        /// for axis interpolation 
        /// Used to describe a non linear conversion between physical and internal data. The conversion is described via a table that has to be matched with input data to generate output data. Note that numbers in between tab values aren't supported.
        /// </summary>
        TAB_INTP,
        /// <summary>
        /// for lookups 
        /// </summary>
        TAB_NOINTP,
        /// <summary>
        /// for lookups with verbal representation 
        /// Used only for texts and enumerated texts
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
        /// <summary>
        /// There is no compu method
        /// </summary>
        IDENTICAL,
        /// <summary>
        /// Linear conversion from gain and offset, given by Coeffs
        /// </summary>
        LINEAR,
    }
}
