namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Axis kinds; AxisDescr built from AxisPts always uses COM_AXIS.
    /// Members have implicit values 0 to 4 in declaration order. Inserting a member shifts every
    /// later value.
    /// </summary>
    public enum AxisAttribute
    {
        /// <summary>
        /// Axis values are available in an array of values for each axis point. The length of the array must be given by an AXIS_PTS_X description. 
        /// </summary>
        STD_AXIS,
        /// <summary>
        /// Axis values are available as a formula with one variable. Syntax for FIX_AXIS_PAR: [Offset Shift NumberOfAxisPoints] 
        /// </summary>
        FIX_AXIS,
        /// <summary>
        /// The COM_AXIS supports organization of axis data as a structure.
        /// Multiple CHARACTERISTICs can share one COM_AXIS. The details of how a COM_AXIS is composed are described in the RECORD_LAYOUT that is referenced in the CHARACTERISTIC. An AXIS_PTS_REF defines the name of a COM_AXIS and the length of the array that contains the data (see “COM_AXIS” on page 80).
        /// </summary>
        COM_AXIS,
        /// <summary>
        /// For Characteristics (maps or curves), which are defined with fixed axes, but for which not all sample points are represented by the hex file. 
        /// </summary>
        RES_AXIS,
        /// <summary>
        /// Describes a curve through the coordinate system given by axis description 
        /// </summary>
        CURVE_AXIS,
    }
}
