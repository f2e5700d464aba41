/*
 * Checks that MotoTuneDll.Save writes a file that MotoTuneDll.Load reads back to the same
 * declarations. Fields that belong to one class, such as bits, enums, prelookups and table
 * headers, must come back intact. XML the model does not know, both attributes and elements at
 * either level, must be carried through unchanged.
 */
using System.IO;
using System.Linq;
using System.Xml;

using LorlaVex.TDB.DataModel;
using Xunit;

namespace LorlaVex.ASAP2.Tests
{
    public class MotoTuneDllTests
    {
        [Fact]
        public void SaveWritesBackEachClassOwnFields()
        {
            MotoTuneDll loaded = MotoTuneDll.Load(TestFiles.Example("vardec.xml"));
            string path = Path.Combine(TestFiles.NewFolder(), "saved.xml");
            // saved under a decimal comma, the numbers still read back
            TestFiles.InCulture("de-DE", () => loaded.Save(path));
            MotoTuneDll saved = MotoTuneDll.Load(path);

            Assert.Equal("EngineDemo.dll", saved.DllName);
            // Joining the key fields of each declaration and comparing the sequences in order
            // means a dropped or reordered declaration fails here.
            Assert.Equal(loaded.VarDecs.Select(v => v.Name + v.Class + v.Access + v.Group + v.Table + v.Item),
                saved.VarDecs.Select(v => v.Name + v.Class + v.Access + v.Group + v.Table + v.Item));

            var v2 = saved.VarDecs.ToDictionary(v => v.Name);
            Assert.Equal(TypeID.uint16, v2["EngSpeedLimit"].Type);
            Assert.Equal(8000, v2["EngSpeedLimit"].Max);
            Assert.Equal(new[] { "Off", "Lean", "Rich" }, v2["FuelMode"].Enum.Items.Select(i => i.Name));
            Assert.Equal(4, v2["IdleTargets"].ColLen);
            Assert.Equal(TypeID.uint8, v2["DiagFlags"].Type);
            Assert.Equal(new byte[] { 0, 2 }, v2["DiagFlags"].Bits.Select(b => b.BitNumber));
            Assert.Equal("Diag|Codes", v2["DiagFlags"].Bits[1].Group);
            Assert.Equal("Clear", v2["DiagFlags"].Bits[1].TrueText);
            Assert.Equal(16, v2["CalName"].TextLen);
            Assert.Equal(8, v2["RpmAxis"].OrdArrayLen);
            Assert.Equal("EngineSpeed", v2["RpmAxis"].Input);
            Assert.Equal("RpmAxis", v2["SparkAdvance"].Prelookup);
            Assert.Equal(-1f, v2["SparkAdvance"].Exp);
            Assert.Equal("LoadAxis", v2["FuelMap"].RowPrelookup);
            Assert.Equal("RpmAxis", v2["FuelMap"].ColPrelookup);
            Assert.Equal("6.3", v2["FuelMap"].Format);
            Assert.Equal(0.001, v2["FuelMap"].Gain);
            Assert.Equal("2nd gear", v2["GearTrims"].RowHeader.EnumDef.Items[1].Name);
            Assert.Equal("High", v2["GearTrims"].ColHeader.EnumDef.Items[2].Name);
            // Without enumerated columns, ColEnum may come back either null or empty, and both are
            // accepted.
            Assert.True(v2["GearTrims"].ColEnum == null || v2["GearTrims"].ColEnum.Length == 0);
            Assert.Equal(new[] { 0, 1 }, v2["CylStates"].ColEnum.Select(c => c.Column));
            Assert.Equal("Misfire", v2["CylStates"].ColEnum[1].EnumDef.Items[1].Name);
        }

        [Fact]
        public void SaveKeepsUnknownAttributesAndElements()
        {
            string dir = TestFiles.NewFolder();
            string source = Path.Combine(dir, "source.xml");
            // The source adds unknown attributes on the root and on a declaration, an unknown
            // vendor element inside the declaration and an unknown checksum element after it; each
            // is looked up by XPath in the saved file.
            File.WriteAllText(source, "<VarDecs build=\"7\"><VarDec origin=\"tool\"><name>A</name><access>rw</access><class>var</class>" +
                "<type>uint8</type><vendor><note>kept</note></vendor></VarDec><checksum>1F</checksum></VarDecs>");

            MotoTuneDll.Load(source).Save(Path.Combine(dir, "saved.xml"));

            XmlDocument saved = new XmlDocument();
            saved.Load(Path.Combine(dir, "saved.xml"));
            Assert.Equal("tool", saved.SelectSingleNode("/VarDecs/VarDec/@origin").Value);
            Assert.Equal("kept", saved.SelectSingleNode("/VarDecs/VarDec/vendor/note").InnerText);
            Assert.Equal("7", saved.SelectSingleNode("/VarDecs/@build").Value);
            Assert.Equal("1F", saved.SelectSingleNode("/VarDecs/checksum").InnerText);
        }
    }
}
