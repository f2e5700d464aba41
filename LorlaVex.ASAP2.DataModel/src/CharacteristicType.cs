namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// The kind of characteristic; CURVE and MAP use axis descriptions.
    /// </summary>
    public enum CharacteristicType
    {
        /// <summary>
        /// Value beginning with start address, no axes 
        /// </summary>
        VALUE,
        /// <summary>
        /// Value line <see cref="AxisPts"/>
        /// Curve with 1-axis: [ComponentName]([AxisPoint 1]) 
        /// </summary>
        CURVE,
        /// <summary>
        /// Value map <see cref="AxisPts"/>
        /// Dynamic characteristic with horizontal X-axis and vertical Y-axis: [ComponentName]([XAxisPt], [YAxisPt]) 
        /// </summary>
        MAP,
        /// <summary>
        /// A characteristic with three axes, following MAP.
        /// </summary>
        CUBOID,
        /// <summary>
        /// Value block: [ComponentName] Values in the values in the object CompuMethod, Lower limit and Upper limit will not be affected 
        /// </summary>
        VAL_BLK,
        /// <summary>
        /// Value line that can not be calibrated
        /// Similar to VAL_BLK, but as STRING (zero terminated string with default length of 257 bytes, to redefine the length AddressExtension is used: AddressExtension 0xnn, default is 0xFF) 
        /// </summary>
        ASCII,
    }
}
