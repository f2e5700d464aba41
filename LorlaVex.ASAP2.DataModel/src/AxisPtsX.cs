/*
 * Record layout entry for axis points: position, data type, index order and addressing. It derives
 * from AdjustableValueBase so RecordLayout can store it next to FncValues entries, and it is
 * written there as an AxisPtsX element.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class AxisPtsX : AdjustableValueBase

    {

        private short position;



        private DataType dataType;



        /// <summary>
        /// Uses IndexOrder, the increment direction, unlike FncValues, which stores an IndexMode.
        /// </summary>
        private IndexOrder indexIncr;



        private Addrtype addressing;



        public short Position

        {

            get

            {

                return position;

            }

            set

            {

                position = value;

            }

        }



        public DataType DataType

        {

            get

            {

                return dataType;

            }

            set

            {

                dataType = value;

            }

        }



        public IndexOrder IndexIncr

        {

            get

            {

                return indexIncr;

            }

            set

            {

                indexIncr = value;

            }

        }



        public Addrtype Addressing

        {

            get

            {

                return addressing;

            }

            set

            {

                addressing = value;

            }

        }

    }

}
