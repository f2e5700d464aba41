namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// The explicit values 0 to 2 are what the third positional value of Kwp2000Flash maps to.
    /// </summary>
    public enum RoutineResultDelivery
    {
        /// <summary>
        /// Request Routine Result. This is done to by sending the following frames consecutively until we get result: 
        /// InProgressResult?; RoutineResultPositiveResponse? 
        /// </summary>
        RequestRoutineResults = 0,
        /// <summary>
        /// Start Routine. This is done to by sending the following frames: 
        /// StartRoutineFrame?, RoutineResponse?, InProgressResult*, ResultResponse? 
        /// </summary>
        StartRoutine = 1,
        /// <summary>
        /// Coded results 
        /// </summary>
        CodedResult = 2,
    }
}
