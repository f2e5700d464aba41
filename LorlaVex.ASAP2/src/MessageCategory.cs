namespace LorlaVex.ASAP2
{
    /// <summary>
    /// The severity of a log message; the log counts the errors and warnings.
    /// </summary>
    public enum MessageCategory
    {
        Detail,
        Warning,
        Error
    }
}
