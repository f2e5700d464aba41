/*
 * Holds a scaling unit and a rate as separate numbers; no conversion between them happens here.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class MaxRefresh

    {

        private short scalingUnit;



        private int rate;



        public short ScalingUnit

        {

            get

            {

                return scalingUnit;

            }

            set

            {

                scalingUnit = value;

            }

        }



        public int Rate

        {

            get { return rate; }

            set { rate = value; }

        }



        public MaxRefresh()
        {

        }



        /// <summary>
        /// Copies both values unchanged; the parameterless constructor leaves both at 0.
        /// </summary>
        public MaxRefresh( short scalingUnit, int rate )

        {

            this.scalingUnit = scalingUnit;

            this.rate = rate;

        }

    }

}
