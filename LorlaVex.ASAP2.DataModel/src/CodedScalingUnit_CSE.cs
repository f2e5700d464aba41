namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// The values are not contiguous. Time units are 0 to 10, angle-based units start at 100, and
    /// event-driven ones are 998 to 1000. A cast from a raw number may therefore produce a value
    /// that is not defined.
    /// </summary>
    public enum CodedScalingUnit_CSE
    {
        /// <summary>
        /// CSE.OneUS: 1us multiple of 1000 = 1000us 
        /// </summary>
        OneUS = 0,
        /// <summary>
        /// CSE.TenUS: 10us multiple of 100 = 1000us 
        /// </summary>
        TenUS = 1,
        /// <summary>
        /// CSE.HundredUS: 100us multiple of 10 = 1000us 
        /// </summary>
        HundredUS = 2,
        /// <summary>
        /// CSE.OneMS: 1ms multiple of 1000 = 1 s 
        /// </summary>
        OneMS = 3,
        /// <summary>
        /// CSE.TenMS: 1s 10ms multiple of 100 = 1s 
        /// </summary>
        TenMS = 4,
        /// <summary>
        /// CSE.HundredMS: 100ms multiple of 10 = 1s 
        /// </summary>
        HundredMS = 5,
        /// <summary>
        /// CSE.OneS: 1s multiple of 60 = 1 min 
        /// </summary>
        OneS = 6,
        /// <summary>
        /// CSE.TenS: 10s multiple of 360 = 1h 
        /// </summary>
        TenS = 7,
        /// <summary>
        /// CSE.OneMin: 1min multiple of 60 = 1 h 
        /// </summary>
        OneMin = 8,
        /// <summary>
        /// CSE.OneHour: 1h multiple of 24 = 1 day 
        /// </summary>
        OneHour = 9,
        /// <summary>
        /// CSE.OneDay: 1 day 
        /// </summary>
        OneDay = 10,
        /// <summary>
        /// CSE.AngularDeg: Angular degree (i.e. default reference is TDC) 
        /// </summary>
        AngularDeg = 100,
        /// <summary>
        /// CSE.Revs360Deg: 0-360 (0 and 360 equals TDC) 
        /// </summary>
        Revs360Deg = 101,
        /// <summary>
        /// CSE.Cycle720Deg: 0-720 
        /// </summary>
        Cycle720Deg = 102,
        /// <summary>
        /// CSE.CylinderSegment: N cylinder segments 
        /// </summary>
        CylinderSegment = 103,
        /// <summary>
        /// CSE.WhenFrameAvailable: NA - When frame is available Each frame is acquired as it becomes available this configuration happens automatically when the delta time of the DAQ list is 0. 
        /// </summary>
        WhenFrameAvailable = 998,
        /// <summary>
        /// CSE.OnNewValue: NA - on new value I.e. when value changes (typically CAN)* 
        /// </summary>
        OnNewValue = 999,
        /// <summary>
        /// CSE.NonDeterministic: NA - Non-deterministic 
        /// </summary>
        NonDeterministic = 1000,
    }
}
