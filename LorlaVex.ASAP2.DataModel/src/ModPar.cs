/*
 * Holds module parameters: a comment, the calibration offset and the arrays of memory layouts and
 * memory segments.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class ModPar

    {

        private string comment;



        /// <summary>

        /// Ecu calibration offset sub-structure

        /// Calibration page addresses designed at delivery time are increased by basic MOD_PAR values,

        /// when stored to the ECU.

        /// </summary>

        private EcuCalibrationOffset ecuCalibrationOffset = new EcuCalibrationOffset();



        /// <summary>
        /// Null until assigned; Module.Add has no branch for MemoryLayout or MemorySegment, so
        /// these arrays are set whole.
        /// </summary>
        private MemoryLayout[] memoryLayouts;



        private MemorySegment[] memorySegments;



        public string Comment

        {

            get

            {

                return comment;

            }

            set

            {

                comment = value;

            }

        }



        /// <summary>
        /// The field starts as an instance with offset 0, so this reads non-null on a new ModPar
        /// unless null is assigned.
        /// </summary>
        public EcuCalibrationOffset EcuCalibrationOffset

        {

            get

            {

                return ecuCalibrationOffset;

            }

            set

            {

                ecuCalibrationOffset = value;

            }

        }



        public MemoryLayout[] MemoryLayouts

        {

            get

            {

                return memoryLayouts;

            }

            set

            {

                memoryLayouts = value;

            }

        }



        public MemorySegment[] MemorySegments

        {

            get

            {

                return memorySegments;

            }

            set

            {

                memorySegments = value;

            }

        }



    }

}
