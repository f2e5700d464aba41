namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Direction in which axis points are stored.
    /// This only affects how COLUMN_DIR and ROW_DIR layouts are walked.
    /// </summary>
    public enum IndexOrder
    {
        /// <summary>
        /// Indices of COLUMN_DIR or ROW_DIR with lower indices in lower memory location 
        /// </summary>
        INDEX_INCR,
        /// <summary>
        /// Indices of COLUMN_DIR or ROW_DIR with higher indices in lower memory location 
        /// </summary>
        INDEX_DECR,
    }
}
