namespace LorlaVex.ASAP2
{
    /// <summary>
    /// Assigns the addresses of the ASAP2 objects.
    /// </summary>
    public interface IAddressUpdate
    {
        void Update();
    }
}
