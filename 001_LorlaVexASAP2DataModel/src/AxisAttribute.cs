namespace LorlaVex.ASAP2.DataModel

{
    /// <summary>
    /// Axis kinds; AxisDescr built from AxisPts always uses COM_AXIS.
    /// </summary>
    public enum AxisAttribute

    {

        COM_AXIS,

        FIX_AXIS,

        RES_AXIS,

        STD_AXIS

    }

}
