namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Underlying values 0 and 1 follow the declaration order.
    /// </summary>
    public enum Attribute
    {
        /// <summary>
        /// Internal value according to IdblockParameters: [Identifier] [DataConversion] [Value 1] ... [Value n] 
        /// </summary>
        INTERN,
        /// <summary>
        /// Value according to ExternalObject 
        /// </summary>
        EXTERN,
    }
}
