/*
 * Marker class with no members; only null versus present matters.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class ReadWrite

    {

    }

}
