/*
 * Generates an a2l file from the example with the default template and compares exact text
 * fragments, including line ends and indentation, for each kind of object. Further tests cover the
 * VirtualCalSpace address update and the IF_DATA ASAP1B_CCP section built from an XML file. A
 * missing ASAP1B_CCP file must only add a warning and leave that section out.
 */
using System.IO;
using System.Xml;

using Xunit;

namespace LorlaVex.ASAP2.Tests
{
    /// <summary>
    /// The program run with its default template, which the build puts beside it.
    /// </summary>
    public class TemplateTests
    {
        /// <summary>
        /// Puts -m with the example file and -o before the given switches, so each test passes only
        /// what it varies; a nonzero exit fails the test before the file is read.
        /// </summary>
        static string Generate(string dir, params string[] switches)
        {
            string output = Path.Combine(dir, "engine.a2l");
            string[] args = new string[switches.Length + 4];
            args[0] = "-m";
            args[1] = TestFiles.Example("vardec.xml");
            args[2] = "-o";
            args[3] = output;
            switches.CopyTo(args, 4);

            Assert.Equal(0, TestFiles.Run(args).ExitCode);
            return File.ReadAllText(output);
        }

        [Fact]
        public void DefaultTemplateWritesEachObject()
        {
            string a2l = Generate(TestFiles.NewFolder());

            // Fragments use \n alone as the line end, so output with \r\n line ends would fail
            // every check here.
            Assert.StartsWith("ASAP2_VERSION 1 60\n/* Generated ", a2l);
            Assert.Contains("\n/begin PROJECT EngineDemo \"\"\n", a2l);
            Assert.Contains("\n  /begin MODULE EngineDemo \"\"\n", a2l);
            Assert.Contains("    /begin MOD_COMMON \"\"\n      BYTE_ORDER MSB_LAST\n    /end MOD_COMMON\n", a2l);
            // These checks pin the numbered names CompuMethod_n, RecordLayout_n and CompuVtab_n,
            // so any change in how they are numbered breaks many fragments at once; an axis
            // without an input quantity is written as NO_INPUT_QUANTITY.
            Assert.Contains("    /begin CHARACTERISTIC FuelMap \"Base fuel over load and speed\"\n" +
                "      MAP 0x00010009 RecordLayout_1 0 CompuMethod_8 0 20\n" +
                "      /begin AXIS_DESCR COM_AXIS EngineSpeed CompuMethod_1 8 0 8000\n        AXIS_PTS_REF RpmAxis\n      /end AXIS_DESCR\n" +
                "      /begin AXIS_DESCR COM_AXIS NO_INPUT_QUANTITY CompuMethod_6 6 0 100\n        AXIS_PTS_REF LoadAxis\n      /end AXIS_DESCR\n" +
                "    /end CHARACTERISTIC\n", a2l);
            Assert.Contains("      /begin AXIS_DESCR FIX_AXIS NO_INPUT_QUANTITY CompuMethod_10 3 0 3\n        /begin FIX_AXIS_PAR_LIST 0 1 2 /end FIX_AXIS_PAR_LIST\n", a2l);
            Assert.Contains("      ASCII 0x00020005 RecordLayout_3 0 CompuMethod_3 0 255\n      MATRIX_DIM 8 1 1\n      READ_ONLY\n", a2l);
            // A bit measurement is written with its mask as eight hex digits, here 8 for the
            // Cranking bit.
            Assert.Contains("    /begin MEASUREMENT StatusBits.Cranking \"Engine cranking\"\n      UWORD CompuMethod_15 1 0 0 1\n" +
                "      ECU_ADDRESS 0x00020004\n      BIT_MASK 0x00000008\n    /end MEASUREMENT\n", a2l);
            Assert.Contains("    /begin AXIS_PTS RpmAxis \"Engine speed breakpoints\"\n      0x00010006 EngineSpeed RecordLayout_4 0 CompuMethod_1 8 0 8000\n", a2l);
            Assert.Contains("    /begin COMPU_METHOD CompuMethod_7 \"\"\n      LINEAR \"%7.1\" \"deg\"\n      COEFFS 0 1 0 0 0 0.1\n    /end COMPU_METHOD\n", a2l);
            Assert.Contains("      TAB_VERB \"%1.0\" \"\"\n      COMPU_TAB_REF CompuVtab_1\n", a2l);
            Assert.Contains("    /begin COMPU_VTAB CompuVtab_1 \"\"\n      TAB_VERB 3\n      0 \"Off\"\n      1 \"Lean\"\n      2 \"Rich\"\n    /end COMPU_VTAB\n", a2l);
            Assert.Contains("    /begin RECORD_LAYOUT RecordLayout_4\n      AXIS_PTS_X 1 UWORD INDEX_INCR DIRECT\n    /end RECORD_LAYOUT\n", a2l);
            Assert.Contains("    /begin RECORD_LAYOUT RecordLayout_6\n      FNC_VALUES 1 SWORD ALTERNATE DIRECT\n    /end RECORD_LAYOUT\n", a2l);
            Assert.Contains("    /begin FUNCTION Diag \"\"\n      /begin DEF_CHARACTERISTIC\n        DiagFlags\n      /end DEF_CHARACTERISTIC\n" +
                "      /begin OUT_MEASUREMENT\n        StatusBits\n      /end OUT_MEASUREMENT\n" +
                "      /begin SUB_FUNCTION\n        Lamp\n        Codes\n        Status\n      /end SUB_FUNCTION\n    /end FUNCTION\n", a2l);
            Assert.EndsWith("\n  /end MODULE\n/end PROJECT\n", a2l);
            // With neither -u nor -asap1b given, no memory segment or IF_DATA text appears.
            Assert.DoesNotContain("MEMORY_SEGMENT", a2l);
            Assert.DoesNotContain("IF_DATA", a2l);
        }

        [Fact]
        public void VirtualCalSpaceWritesTheSegmentsAndAddresses()
        {
            // The value is in the exact case VirtualCalSpace, since ProgramTests shows that a
            // lower-case value runs no update.
            string a2l = Generate(TestFiles.NewFolder(), "-u", "VirtualCalSpace");

            Assert.Contains("    /begin MOD_PAR \"\"\n      ECU_CALIBRATION_OFFSET 0x00000000\n" +
                "      /begin MEMORY_SEGMENT CAL \"\" CALIBRATION_VARIABLES RAM INTERN 0x80000000 0x000000CC -1 -1 -1 -1 -1 /end MEMORY_SEGMENT\n" +
                "      /begin MEMORY_SEGMENT MeasRAM \"\" DATA RAM INTERN 0x40000000 0x00000019 -1 -1 -1 -1 -1 /end MEMORY_SEGMENT\n" +
                "    /end MOD_PAR\n", a2l);
            Assert.Contains("      ALIGNMENT_FLOAT64_IEEE 1\n", a2l);
            // FuelMap moves from 0x00010009 in the default run to 0x80000042, and
            // StatusBits.Cranking from 0x00020004 to 0x4000000B, each inside the range of one of
            // the two segments above.
            Assert.Contains("      MAP 0x80000042 RecordLayout_1 0 CompuMethod_8 0 20\n", a2l);
            Assert.Contains("      UWORD CompuMethod_15 1 0 0 1\n      ECU_ADDRESS 0x4000000B\n", a2l);
        }

        [Fact]
        public void Asap1bFileGivesTheIfDataSection()
        {
            // A2lWriter deserializes this file into IF_DATA_ASAP1B_CCP, and the expected text
            // follows its sources, rasters, seed-key names and transport blob in order.
            string a2l = Generate(TestFiles.NewFolder(), "-asap1b", TestFiles.Example("asap1b_ccp.xml"));

            Assert.Contains("    /begin IF_DATA ASAP1B_CCP\n" +
                "      /begin SOURCE \"10ms\" 4 1\n        DISPLAY_IDENTIFIER Fast\n" +
                "        /begin QP_BLOB 0 LENGTH 12 CAN_ID_FIXED 1808 RASTER 0 1 2 FIRST_PID 0 /end QP_BLOB\n      /end SOURCE\n" +
                "      /begin SOURCE \"100ms\" 5 1\n        DISPLAY_IDENTIFIER Slow\n" +
                "        /begin QP_BLOB 1 LENGTH 8 CAN_ID_FIXED 1809 RASTER 3 FIRST_PID 12 /end QP_BLOB\n      /end SOURCE\n" +
                "      /begin RASTER \"10ms\" \"10ms\" 0 4 1 /end RASTER\n" +
                "      /begin RASTER \"100ms\" \"100ms\" 3 5 1 /end RASTER\n" +
                "      SEED_KEY \"seedcal.dll\" \"seeddaq.dll\" \"seedpgm.dll\"\n" +
                "      /begin TP_BLOB 513 257 1792 1793 57 0 BAUDRATE 500000 OPTIONAL_CMD 17 18 19 /end TP_BLOB\n" +
                "    /end IF_DATA\n", a2l);
        }

        [Fact]
        public void MissingAsap1bFileIsAWarningAndNoSection()
        {
            string dir = TestFiles.NewFolder();
            string missing = Path.Combine(dir, "ccp.xml");

            // Generate still asserts exit code 0, so a missing file does not fail the run; the
            // log's warning count rises from the usual 2 to 3.
            string a2l = Generate(dir, "-asap1b", missing);

            Assert.DoesNotContain("IF_DATA", a2l);
            XmlDocument log = new XmlDocument();
            log.Load(Path.Combine(dir, "engine.a2l.log"));
            Assert.Equal("3", log.SelectSingleNode("/Application_Log/Warnings").InnerText);
            Assert.NotNull(log.SelectSingleNode("//Message[Category='Warning'][Text='ASAP1B_CCP file does not exist: " + missing + "']"));
        }
    }
}
