/*
 * Holds module-wide defaults: a comment, a byte order and five alignment definitions, one each for
 * byte, word, long, 32-bit float and 64-bit float. Every member is a separate reference that stays
 * null until assigned, and XmlSerializer leaves null members out of the output.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class ModCommon

    {

        private string comment;



        /// <summary>
        /// A ByteOrderDefinition wrapper, so a missing byte order is null rather than the enum's
        /// first member MSB_FIRST.
        /// </summary>
        private ByteOrderDefinition byteOrder;



        /// <summary>
        /// Each alignment is its own AlignmentDefinition object; assigning one instance to two
        /// properties would make a change through one show in both.
        /// </summary>
        private AlignmentDefinition alignmentByte;



        private AlignmentDefinition alignmentFloat32;



        private AlignmentDefinition alignmentFloat64;



        private AlignmentDefinition alignmentLong;



        private AlignmentDefinition alignmentWord;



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



        public AlignmentDefinition AlignmentByte

        {

            get

            {

                return alignmentByte;

            }

            set

            {

                alignmentByte = value;

            }

        }



        public AlignmentDefinition AlignmentFloat32

        {

            get

            {

                return alignmentFloat32;

            }

            set

            {

                alignmentFloat32 = value;

            }

        }



        public AlignmentDefinition AlignmentFloat64

        {

            get

            {

                return alignmentFloat64;

            }

            set

            {

                alignmentFloat64 = value;

            }

        }



        public AlignmentDefinition AlignmentLong

        {

            get

            {

                return alignmentLong;

            }

            set

            {

                alignmentLong = value;

            }
        }



        public AlignmentDefinition AlignmentWord

        {

            get

            {

                return alignmentWord;

            }

            set

            {

                alignmentWord = value;

            }

        }

    }

}
