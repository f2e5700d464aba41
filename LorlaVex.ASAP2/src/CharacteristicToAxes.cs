using LorlaVex.ASAP2.DataModel;

namespace LorlaVex.ASAP2
{
    // A simple class to help relate a Curve/Map to its respective axes.

    internal class CharacteristicToAxes
    {
        /// <summary>
        /// Links a Curve or Map characteristic to the names of its X and Y axes.
        /// </summary>
        public Characteristic Characteristic;
        public string XAxisName;
        public string YAxisName;

        public CharacteristicToAxes(Characteristic characteristic, string xAxisName, string yAxisName)
        {
            Characteristic = characteristic;
            XAxisName = xAxisName;
            YAxisName = yAxisName;
        }
    }
}
