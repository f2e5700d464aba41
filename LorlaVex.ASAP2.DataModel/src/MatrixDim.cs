/*
 * Holds up to three dimension sizes, each 1 unless set.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class MatrixDim

    {

        /// <summary>
        /// Each size starts at 1, so a dimension that is never set reads as 1, not 0.
        /// </summary>
        private short xDim = 1;



        private short yDim = 1;



        private short zDim = 1;



        public MatrixDim()

        {

        }



        /// <summary>

        /// Initializes new insatnce od MatrixDim

        /// </summary>

        public MatrixDim( short columnSize, short rowSize )
        {

            // Column size goes to XDim and row size to YDim; ZDim keeps its default, so (8, 4)
            // gives 8 × 4 × 1.
            this.xDim = columnSize;
            this.yDim = rowSize;

        }



        public short XDim

        {

            get

            {

                return xDim;

            }

            set

            {

                xDim = value;

            }

        }



        public short YDim

        {

            get

            {

                return yDim;

            }

            set

            {

                yDim = value;

            }

        }



        public short ZDim

        {

            get

            {

                return zDim;

            }

            set

            {

                zDim = value;

            }

        }

    }

}
