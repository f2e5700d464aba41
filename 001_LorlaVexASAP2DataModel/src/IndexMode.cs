namespace LorlaVex.ASAP2.DataModel

{
    /// <summary>
    /// Storage order for function values in a record layout.
    /// </summary>
    public enum IndexMode

    {

        ALTERNATE_CURVES,

        ALTERNATE_WITH_X,

        ALTERNATE_WITH_Y,

        COLUMN_DIR,

        INDEX_BLOCK,

        INDEX_INCR,

        ROW_DIR

    }

}
