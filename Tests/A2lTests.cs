/*
 * Round-trips a model built from the example vardec.xml through A2l.Save and A2l.Load. It checks
 * that names, types, record layouts, functions and verbal tables survive the trip. The save runs
 * under the de-DE culture and the load does not, so any culture-formatted number or date in the
 * saved XML would show up as a mismatch.
 */
using System.IO;
using System.Linq;

using LorlaVex.ASAP2.DataModel;
using LorlaVex.TDB.DataModel;
using Xunit;

namespace LorlaVex.ASAP2.Tests
{
    public class A2lTests
    {
        [Fact]
        public void SaveAndLoadKeepTheModel()
        {
            A2l a2l = new MotoTuneDLLTransform().Transform(MotoTuneDll.Load(TestFiles.Example("vardec.xml")), null);
            string path = Path.Combine(TestFiles.NewFolder(), "model.xml");

            // A fixed timestamp with whole seconds gives the comparison after loading a known
            // value to match exactly.
            a2l.GenerationTimestamp = new System.DateTime(2026, 3, 4, 5, 6, 7);
            // saved under one culture, read under another
            TestFiles.InCulture("de-DE", () => a2l.Save(path));
            A2l loaded = A2l.Load(path);
            Module module = loaded.Project.Modules[0];

            Assert.Equal(a2l.GenerationTimestamp, loaded.GenerationTimestamp);

            Assert.Equal("EngineDemo", module.Name);
            Assert.Equal(a2l.Project.Modules[0].Characteristics.Select(c => c.Name + c.Type + c.Conversion + c.Deposit),
                module.Characteristics.Select(c => c.Name + c.Type + c.Conversion + c.Deposit));
            Assert.Equal(a2l.Project.Modules[0].Measurements.Select(m => m.Name + m.DataType), module.Measurements.Select(m => m.Name + m.DataType));
            // The layout named by the axis points' Deposit must come back as AxisPtsX and not as
            // another entry type, so the element type held in Values survives the load as well as
            // its data.
            Assert.IsType<AxisPtsX>(module.RecordLayouts.Single(r => r.Name == module.AxisPts[0].Deposit).Values[0]);
            Assert.Equal(IndexMode.ALTERNATE, ((FncValues)module.RecordLayouts[0].Values[0]).IndexMode);
            Assert.Equal(new[] { "FuelMode", "FuelMap" }, module.Functions.Single(f => f.Name == "Fuel").DefCharacteristics);
            Assert.Equal("RpmAxis", module.Characteristics.Single(c => c.Name == "SparkAdvance").AxisDescrs[0].AxisPtsRef);
            Assert.Equal(ConversionType.TAB_VERB, module.CompuVtabs[0].ConversionType);
            Assert.Equal("Rich", module.CompuVtabs[0].Values[2].OutVal);
        }
    }
}
