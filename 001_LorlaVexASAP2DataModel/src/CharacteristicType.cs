namespace LorlaVex.ASAP2.DataModel

{
    /// <summary>
    /// The kind of characteristic; CURVE and MAP use axis descriptions.
    /// </summary>
    public enum CharacteristicType

    {

        /// <summary>

        /// Value block

        /// </summary>

        VALUE,



        /// <summary>

        /// Value line <see cref="AxisPts"/>

        /// </summary>

        CURVE,



        /// <summary>

        /// Value map <see cref="AxisPts"/>

        /// </summary>

        MAP,



        /// <summary>

        /// Value line that can not be calibrated

        /// </summary>

        ASCII

    }

}
