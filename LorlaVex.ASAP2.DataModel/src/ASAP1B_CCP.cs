/*
 * Classes that mirror the IF_DATA ASAP1B_CCP block as an object tree. Each property is tagged with
 * AMLParse, either by its position among the unnamed leading parameters or by the keyword of an
 * optional sub-block. Optional scalar values sit in nullable backing fields. They are paired with
 * XmlSerializer "Specified" flags, so a value that is absent is left out of the XML instead of
 * being written as zero.
 */
using System.Xml.Serialization;

namespace LorlaVex.ASAP2.DataModel
{
    public class IF_DATA_ASAP1B_CCP
    {
        [AMLParse("SOURCE")]
        public CcpSource[] Sources { get; set; }

        [AMLParse("RASTER")]
        public Raster[] Rasters { get; set; }

        [AMLParse("SEED_KEY")]
        public SeedKey Security { get; set; }

        [AMLParse("TP_BLOB")]
        public CcpTpBlob TpBlob { get; set; }
    }

    public class CcpSource
    {
        /// <summary>
        /// Orders 0, 1 and 2 are the unnamed leading parameters, in that sequence;
        /// DISPLAY_IDENTIFIER and QP_BLOB are optional keyword sub-blocks.
        /// </summary>
        [AMLParse(0)]
        public string Name { get; set; }

        [AMLParse(1)]
        public short PeriodDefinitionScalingUnit { get; set; }

        [AMLParse(2)]
        public int PeriodDefinitionMultiple { get; set; }

        [AMLParse("DISPLAY_IDENTIFIER")]
        public string DisplayIdentifier { get; set; }

        [AMLParse("QP_BLOB")]
        public CcpSourceQpBlob QP_BLOB { get; set; }
    }

    public class CcpSourceQpBlob
    {
        [AMLParse(0)]
        public ushort ListNumber { get; set; }

        /// <summary>
        /// A null value means LENGTH was never set. The getter then returns 0, so only
        /// LengthSpecified can tell an absent value from an explicit 0.
        /// </summary>
        private ushort? length;
        [AMLParse("LENGTH")]
        public ushort Length
        {
            get { return length == null ? (ushort)0 : length.Value; }
            set { length = value; }
        }
        /// <summary>
        /// By XmlSerializer convention, Length is written only when this flag is true. The empty
        /// setter ties the flag to the backing field, and any assignment to Length sets it,
        /// including an assignment of 0.
        /// </summary>
        [XmlIgnore]
        public bool LengthSpecified { get => length != null; set { ;} }

        /// <summary>
        /// Works the same way as length: null means CAN_ID_FIXED is absent, and CanIdFixedSpecified
        /// controls whether it is serialized.
        /// </summary>
        private uint? canIdFixed;
        [AMLParse("CAN_ID_FIXED")]
        public uint CanIdFixed
        {
            get { return canIdFixed == null ? (uint)0 : canIdFixed.Value; }
            set { canIdFixed = value; }
        }
        [XmlIgnore]
        public bool CanIdFixedSpecified { get => canIdFixed != null; set { ;} }

        [AMLParse("RASTER")]
        public byte[] Raster { get; set; }


        /// <summary>
        /// Works the same way as length, here for FIRST_PID.
        /// </summary>
        private byte? firstPid;
        [AMLParse("FIRST_PID")]
        public byte FirstPid
        {
            get { return firstPid == null ? (byte)0 : firstPid.Value; }
            set { firstPid = value; }
        }
        [XmlIgnore]
        public bool FirstPidSpecified { get => firstPid != null; set { ;} }

    }

    public class SeedKey
    {
        [AMLParse(0)]
        public string CalSecurityDll { get; set; }

        [AMLParse(1)]
        public string DaqSecurityDll { get; set; }

        [AMLParse(2)]
        public string ProgrammingSecurityDll { get; set; }
    }

    public class Raster
    {
        [AMLParse(0)]
        public string EventChannelName { get; set; }

        [AMLParse(1)]
        public string DisplayName { get; set; }

        [AMLParse(2)]
        public byte EventChannelNumber { get; set; }

        [AMLParse(3)]
        public short PeriodDefinitionScalingUnit { get; set; }

        [AMLParse(4)]
        public int PeriodDefinitionMultiple { get; set; }
    }

    public class CcpTpBlob
    {
        [AMLParse(0)]
        public ushort CcpVersion { get; set; }
        [AMLParse(1)]
        public ushort BlobVerison { get; set; }
        [AMLParse(2)]
        public uint Cro { get; set; }
        [AMLParse(3)]
        public uint Dto { get; set; }
        [AMLParse(4)]
        public ushort StationAddress { get; set; }
        [AMLParse(5)]
        public ushort ByteOrderFlag { get; set; }

        /// <summary>
        /// Works the same way as the nullable fields in CcpSourceQpBlob: the getter returns 0 when
        /// unset, and BaudRateSpecified keeps an absent BAUDRATE out of the XML.
        /// </summary>
        private uint? baudRate;
        [AMLParse("BAUDRATE")]
        public uint BaudRate
        {
            get { return baudRate == null ? (uint)0 : baudRate.Value; }
            set { baudRate = value; }
        }
        [XmlIgnore]
        public bool BaudRateSpecified { get => baudRate != null; set { ;} }


        [AMLParse("OPTIONAL_CMD")]
        public ushort[] OptionalCommands { get; set; }
    }
}
