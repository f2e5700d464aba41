/*
 * Classes that mirror the IF_DATA ASAP1B_KWP2000 block as a nested object tree, TpBlob → Flash.
 * Flash holds three positional parameters followed by the optional COPY_FRAME and RNC_RESULT byte
 * lists.
 */
namespace LorlaVex.ASAP2.DataModel
{
    public class IF_DATA_ASAP1B_KWP2000
    {
        [AMLParse("TP_BLOB")]
        public Kwp2000TpBlob TpBlob { get; set; }
    }

    public class Kwp2000TpBlob
    {
        [AMLParse("FLASH")]
        public Kwp2000Flash Flash { get; set; }
    }

    public class Kwp2000Flash
    {
        [AMLParse(0)]
        public Kwp2000FlashMode FlashMode { get; set; }

        [AMLParse(1)]
        public ushort LocalRoutine{ get; set; }

        [AMLParse(2)]
        public RoutineResultDelivery ResultDelivery { get; set; }

        [AMLParse("COPY_FRAME")]
        public byte[] CopyFrame { get; set; }

        [AMLParse("RNC_RESULT")]
        public byte[] InProgressResultCodes { get; set; }
    }
}
