namespace LorlaVex.ASAP2
{
    /// <summary>
    /// One log entry.
    /// </summary>
    public interface IMessage
    {
        MessageCategory Category { get; }
    }
}
