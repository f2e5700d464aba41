namespace LorlaVex.ASAP2
{
    /// <summary>
    /// Receives the messages of each step of the generation.
    /// </summary>
    public interface IMessageCollector
    {
        void Add(IMessage msg);
    }
}
