/*
 * Wraps one ByteOrder value; its default is MSB_FIRST, the first enum member.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class ByteOrderDefinition

    {

        private ByteOrder byteOrder;



        public ByteOrder ByteOrder

        {

            get { return byteOrder; }

            set { byteOrder = value; }

        }

    }

}
