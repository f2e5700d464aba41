namespace LorlaVex.ASAP2.DataModel

{
    /// <summary>
    /// Direction in which axis points are stored.
    /// </summary>
    public enum IndexOrder

    {

        INDEX_DECR,

        INDEX_INCR

    }

}
