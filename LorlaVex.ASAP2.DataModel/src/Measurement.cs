/*
 * Describes one measured value: name, data type, conversion name, resolution, accuracy, limits and
 * optional parts for byte order, display name, ECU address, matrix size, bit mask and read-write
 * marking. Optional parts are separate objects left null until assigned, and XmlSerializer leaves
 * null members out. Unlike Characteristic, the address sits in a nested EcuAddress object rather
 * than on this class.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class Measurement

    {

        private string name;



        private string longIdentifier;



        /// <summary>
        /// Defaults to UBYTE, the first DataType member, when never set.
        /// </summary>
        private DataType dataType;



        /// <summary>
        /// A conversion method name, not a CompuMethod object; this text stays until Conversion is
        /// assigned.
        /// </summary>
        private string conversion = "NO_COMPU_METHOD";



        /// <summary>
        /// Starts at 1 while the other numeric fields start at 0.
        /// </summary>
        private short resolution = 1;



        private double accuracy;



        private double lowerLimit;



        private double upperLimit;



        private ByteOrderDefinition byteOrder;



        private DisplayIdentifierDefinition displayIdentifier;



        /// <summary>
        /// Null until assigned, in which case no address is written for the measurement.
        /// </summary>
        private EcuAddress ecuAddress;



        /// <summary>
        /// Null unless assigned; a MatrixDim created without arguments reads 1 in each dimension.
        /// </summary>
        private MatrixDim matrixDim;



        private BitMask bitMask;



        /// <summary>
        /// ReadWrite has no members, so only whether this is null carries meaning.
        /// </summary>
        private ReadWrite readWrite;



        public string Name

        {

            get

            {

                return name;

            }

            set

            {

                name = value;

            }

        }



        public string LongIdentifier

        {

            get

            {

                return longIdentifier;

            }

            set

            {

                longIdentifier = value;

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



        public string Conversion

        {

            get

            {

                return conversion;

            }

            set

            {

                conversion = value;

            }

        }



        public short Resolution

        {

            get

            {

                return resolution;

            }

            set

            {

                resolution = value;

            }

        }



        public double Accuracy

        {

            get

            {

                return accuracy;

            }

            set

            {

                accuracy = value;

            }

        }



        public double LowerLimit

        {

            get

            {

                return lowerLimit;

            }

            set

            {

                lowerLimit = value;

            }

        }



        public double UpperLimit

        {

            get

            {

                return upperLimit;

            }

            set

            {

                upperLimit = value;

            }

        }



        public ByteOrderDefinition ByteOrder

        {

            get

            {

                return byteOrder;

            }

            set

            {

                byteOrder = value;

            }

        }



        public DisplayIdentifierDefinition DisplayIdentifier

        {

            get

            {

                return displayIdentifier;

            }

            set

            {

                displayIdentifier = value;

            }

        }



        public EcuAddress EcuAddress

        {

            get

            {

                return ecuAddress;

            }

            set

            {

                ecuAddress = value;

            }

        }



        public MatrixDim MatrixDim

        {

            get

            {

                return matrixDim;

            }

            set

            {

                matrixDim = value;

            }

        }



        public BitMask BitMask

        {

            get { return bitMask; }

            set { bitMask = value; }

        }



        public ReadWrite ReadWrite

        {

            get

            {

                return readWrite;

            }

            set

            {

                readWrite = value;
            }
        }

    }

}
