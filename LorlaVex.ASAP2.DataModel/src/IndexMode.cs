namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// Storage order for function values in a record layout.
    /// The member names must match the keyword text exactly for parsing. Values 0 to 7 follow the
    /// declaration order.
    /// </summary>
    public enum IndexMode
    {
        /// <summary>
        /// Column major order: Rightmost index increments fastest e.g. k[i][j] layout: (i=0,j=0),(i=0,j=1),(i=0,j=2),... 
        /// </summary>
        COLUMN_DIR,
        /// <summary>
        /// Row major order: Leftmost index increments fastest e.g. b[i][j] layout: (i=0,j=0),(i=0,j=1),(i=1,j=0),(i=1,j=1),.. 
        /// </summary>
        ROW_DIR,
        /// <summary>
        /// Inner Row level alternating with NO_AXIS_PTS_X,Fix_AXIS_PAR_LIST or AXIS_PTS_X e.g. u32 line[j][x][i], u32 amount[j][x][i] => Outer chain is in row major order e.g. u32 amount[2][2][10]; 
        /// The key for the array is defined inside ALTERNATE_INDEXES using FIX_AXIS_PAR_LIST. The amount of elements for each x is given by its respective NO_AXIS_PTS_X value, the type is given by the RL on TAG NO_AXIS_PTS_X or DIST_OP_X - STATIC_ADDRESS_OFFSETS. 
        /// </summary>
        ALTERNATE_WITH_X,
        /// <summary>
        /// Inner Column level alternating with NO_AXIS_PTS_Y, Fix_AXIS_PAR_LIST or AXIS_PTS_Y e.g. u32 line[j][y][i], u32 amount[j][y][i] => Outer chain is in row major order e.g. u32 amount[2][2][4];
        /// The key for the array is defined inside ALTERNATE_INDEXES using FIX_AXIS_PAR_LIST. The amount of elements for each y is given by its respective NO_AXIS_PTS_Y value, the type is given by the RL on TAG NO_AXIS_PTS_Y or DIST_OP_Y - STATIC_ADDRESS_OFFSETS.
        /// </summary>
        ALTERNATE_WITH_Y,
        /// <summary>
        /// Curves: repeated Group of [AXIS_PTS_X, VALUE, FIX_AXIS_PAR_LIST, NO_AXIS_PTS_X, or NO_RESCALE_PTS_X] or [AXIS_PTS_X, VALUE] when NO_AXIS_PTS_X ALTERNATING_CURVES 30 Note: repetitive grouping by x is assumed, no other nested levels are allowed 
        /// </summary>
        ALTERNATE_CURVES,
        INDEX_BLOCK,
        INDEX_INCR,
        ALTERNATE
    }
}
