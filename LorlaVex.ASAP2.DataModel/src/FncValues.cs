/*
 * Record layout entry for function values: position, data type, index mode and addressing. It
 * derives from AdjustableValueBase so RecordLayout can store it among AxisPtsX entries, and it is
 * written there as a FncValues element.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class FncValues : AdjustableValueBase

    {

        private short position;



        private DataType dataType;



        /// <summary>
        /// Unlike AxisPtsX, which takes an IndexOrder, this uses IndexMode; it defaults to
        /// COLUMN_DIR, the first member.
        /// </summary>
        private IndexMode indexMode;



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



        public IndexMode IndexMode

        {

            get

            {

                return indexMode;

            }

            set

            {

                indexMode = value;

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
