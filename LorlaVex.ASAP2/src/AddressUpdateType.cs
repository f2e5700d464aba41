namespace LorlaVex.ASAP2
{
    /// <summary>
    /// The address update methods that -u selects.
    /// </summary>
    public enum AddressUpdateType
    {
        None,
        VirtualCalSpace
    }
}
