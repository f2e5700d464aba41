/*
 * Empty base type that lets RecordLayout.Values hold AxisPtsX and FncValues entries together.
 */
namespace LorlaVex.ASAP2.DataModel {
    public class AdjustableValueBase {
    }
}
