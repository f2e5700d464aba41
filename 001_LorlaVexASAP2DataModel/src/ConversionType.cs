namespace LorlaVex.ASAP2.DataModel

{
    /// <summary>
    /// How a CompuMethod converts values; CompuVtab always uses TAB_VERB.
    /// </summary>
    public enum ConversionType

    {

        /// <summary>

        /// There is no compu method

        /// </summary>

        IDENTICAL,



        /// <summary>

        /// Used only for texts and enumerated texts

        /// </summary>

        TAB_VERB,



        /// <summary>

        /// Used to describe a non linear conversion between physical and internal data. The conversion is described via a table that has to be matched with input data to generate output data. Note that numbers in between tab values aren't supported.

        /// </summary>

        TAB_INTP



    }

}
