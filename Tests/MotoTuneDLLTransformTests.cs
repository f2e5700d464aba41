/*
 * Checks MotoTuneDLLTransform, which turns MotoTuneDll variable declarations into the first module
 * of an A2l model. One test runs the whole example vardec.xml and checks each kind of object it
 * yields. The other tests build a few declarations with Var, pass them through Transform and read
 * any warnings from a MessageList. Rules.ASAP2Ident is tested directly for how it turns free text
 * into identifiers.
 */
using System;
using System.Linq;

using LorlaVex.ASAP2.DataModel;
using LorlaVex.TDB.DataModel;
using Xunit;

namespace LorlaVex.ASAP2.Tests
{
    public class MotoTuneDLLTransformTests
    {
        /// <summary>
        /// Wraps the declarations in a MotoTuneDll and returns only Project.Modules[0]; some tests
        /// pass a null log and still expect the transform to finish.
        /// </summary>
        static Module Transform(MessageList log, params VarDec[] varDecs)
        {
            return new MotoTuneDLLTransform().Transform(new MotoTuneDll(varDecs), log).Project.Modules[0];
        }

        /// <summary>
        /// Every declaration made here is read-write and of type uint16, so a test varies only the
        /// name, class and group; a null group is passed on unchanged.
        /// </summary>
        static VarDec Var(string name, ClassID cls, string group = null)
        {
            return new VarDec { Name = name, Class = cls, Access = "rw", Group = group, Type = TypeID.uint16 };
        }

        [Fact]
        public void TransformBuildsTheObjectsOfEachClass()
        {
            MessageList log = new MessageList();
            // ToDictionary throws on a duplicate key, so building these lookups also asserts that
            // names are unique within each kind of object.
            Module module = new MotoTuneDLLTransform().Transform(MotoTuneDll.Load(TestFiles.Example("vardec.xml")), log).Project.Modules[0];
            var chars = module.Characteristics.ToDictionary(c => c.Name);
            var meas = module.Measurements.ToDictionary(m => m.Name);
            var compu = module.CompuMethods.ToDictionary(c => c.Name);
            var vtabs = module.CompuVtabs.ToDictionary(c => c.Name);
            var layouts = module.RecordLayouts.ToDictionary(r => r.Name);
            var functions = module.Functions.ToDictionary(f => f.Name);

            Assert.Equal("EngineDemo", module.Name);
            Assert.Equal(ByteOrder.MSB_LAST, module.ModCommon.ByteOrder.ByteOrder);

            // writable: characteristics and axis points
            Assert.Equal(CharacteristicType.VALUE, chars["EngSpeedLimit"].Type);
            Assert.Equal(0x00010001, chars["EngSpeedLimit"].Address);
            Assert.Equal(ConversionType.LINEAR, compu[chars["EngSpeedLimit"].Conversion].ConversionType);
            Assert.Equal("%4.0", compu[chars["EngSpeedLimit"].Conversion].Format);
            // The layout is found through the Deposit name, and its first entry must be FncValues
            // with UWORD, the type expected for the uint16 declaration EngSpeedLimit.
            FncValues values = (FncValues)layouts[chars["EngSpeedLimit"].Deposit].Values[0];
            Assert.Equal(DataType.UWORD, values.DataType);
            Assert.Equal(IndexMode.ALTERNATE, values.IndexMode);

            // An enumerated characteristic gets a TAB_VERB conversion whose CompuTabRef names a
            // verbal table; the items Off, Lean and Rich must keep their order, and
            // NumberValuePairs must equal their count, 3.
            CompuMethod fuelMode = compu[chars["FuelMode"].Conversion];
            Assert.Equal(ConversionType.TAB_VERB, fuelMode.ConversionType);
            Assert.Equal(new[] { "Off", "Lean", "Rich" }, vtabs[fuelMode.CompuTabRef].Values.Select(p => p.OutVal));
            Assert.Equal(3, vtabs[fuelMode.CompuTabRef].NumberValuePairs);

            Assert.Equal(CharacteristicType.VAL_BLK, chars["IdleTargets"].Type);
            Assert.Equal(4, chars["IdleTargets"].MatrixDim.XDim);

            // The bit field DiagFlags carries no mask itself, while each bit becomes a
            // characteristic named parent.bit that shares the parent's address and layout;
            // ClearCodes is bit number 2, so its mask is 1 << 2 = 4.
            Assert.Null(chars["DiagFlags"].BitMask);
            Assert.Equal(4, chars["DiagFlags.ClearCodes"].BitMask.Mask);
            Assert.Equal(chars["DiagFlags"].Address, chars["DiagFlags.ClearCodes"].Address);
            Assert.Equal(chars["DiagFlags"].Deposit, chars["DiagFlags.ClearCodes"].Deposit);
            Assert.Equal(new[] { "Keep", "Clear" }, vtabs[compu[chars["DiagFlags.ClearCodes"].Conversion].CompuTabRef].Values.Select(p => p.OutVal));

            // A writable text becomes ASCII with XDim equal to its text length, 16, and has no
            // ReadOnly marker, unlike the read-only text SwVersion checked further down.
            Assert.Equal(CharacteristicType.ASCII, chars["CalName"].Type);
            Assert.Null(chars["CalName"].ReadOnly);
            Assert.Equal(16, chars["CalName"].MatrixDim.XDim);

            // A prelookup becomes an AXIS_PTS whose input quantity is the declaration's Input and
            // whose MaxAxisPoints is its OrdArrayLen, 8.
            AxisPts rpm = module.AxisPts.Single(a => a.Name == "RpmAxis");
            Assert.Equal("EngineSpeed", rpm.InputQuantity);
            Assert.Equal(8, rpm.MaxAxisPoints);
            AxisPtsX axisValues = (AxisPtsX)layouts[rpm.Deposit].Values[0];
            Assert.Equal(IndexOrder.INDEX_INCR, axisValues.IndexIncr);

            Assert.Equal(CharacteristicType.CURVE, chars["SparkAdvance"].Type);
            Assert.Equal("RpmAxis", chars["SparkAdvance"].AxisDescrs.Single().AxisPtsRef);
            Assert.Equal(AxisAttribute.COM_AXIS, chars["SparkAdvance"].AxisDescrs[0].Attribute);
            // The coefficient is compared to 12 decimal places, which allows for rounding in a
            // computed 0.1 factor.
            Assert.Equal(0.1, compu[chars["SparkAdvance"].Conversion].Coeffs.F, 12);
            Assert.Equal("%7.1", compu[chars["SparkAdvance"].Conversion].Format);
            Assert.Equal(DataType.SWORD, ((FncValues)layouts[chars["SparkAdvance"].Deposit].Values[0]).DataType);

            // Axis descriptors list the column prelookup first: FuelMap's ColPrelookup is RpmAxis
            // and its RowPrelookup is LoadAxis.
            Assert.Equal(CharacteristicType.MAP, chars["FuelMap"].Type);
            Assert.Equal(new[] { "RpmAxis", "LoadAxis" }, chars["FuelMap"].AxisDescrs.Select(a => a.AxisPtsRef));

            // Both axes are fixed; the first takes the column indices 0, 1 and 2, and the second's
            // verbal table comes from the row header, whose item "2nd gear" is turned into the
            // identifier _2nd_gear.
            Characteristic trims = chars["GearTrims"];
            Assert.Equal(CharacteristicType.VAL_BLK, trims.Type);
            Assert.All(trims.AxisDescrs, a => Assert.Equal(AxisAttribute.FIX_AXIS, a.Attribute));
            Assert.Equal(new double[] { 0, 1, 2 }, trims.AxisDescrs[0].FixAxisParList.AxisPtsValue);
            Assert.Equal(new[] { "_1st_gear", "_2nd_gear" }, vtabs[compu[trims.AxisDescrs[1].Conversion].CompuTabRef].Values.Select(p => p.OutVal));

            // Records produce no objects and one warning each, and these two are the only warnings
            // the example gives; ProgramTests counts the same 2 warnings in the log.
            Assert.Equal(new[] { "Records and Record Arrays are not supported.  No items generated for 'InjectorRecord'",
                "Records and Record Arrays are not supported.  No items generated for 'InjectorRecords'" }, log.Texts(MessageCategory.Warning));

            // read-only: measurements, and text as a read-only characteristic
            Assert.Equal(DataType.UWORD, meas["EngineSpeed"].DataType);
            Assert.Equal(0x00020001, meas["EngineSpeed"].EcuAddress.Address);
            Assert.Equal(ConversionType.TAB_VERB, compu[meas["GearState"].Conversion].ConversionType);
            Assert.Equal(4, meas["CylTemps"].MatrixDim.XDim);
            Assert.Equal(8, meas["StatusBits.Cranking"].BitMask.Mask);
            Assert.Equal(65535, meas["StatusBits"].UpperLimit);
            Assert.NotNull(chars["SwVersion"].ReadOnly);
            // A read-only declaration with enumerated columns expands into one measurement per
            // bank and cylinder, each at the address one above the previous one.
            Assert.Equal(new[] { "CylStates.Bank_1.Cyl_A", "CylStates.Bank_1.Cyl_B", "CylStates.Bank_2.Cyl_A", "CylStates.Bank_2.Cyl_B" },
                meas.Keys.Where(k => k.StartsWith("CylStates")));
            Assert.Equal(new[] { "Ok", "Misfire" }, vtabs[compu[meas["CylStates.Bank_2.Cyl_B"].Conversion].CompuTabRef].Values.Select(p => p.OutVal));
            Assert.Equal(new[] { 0x00020006, 0x00020007, 0x00020008, 0x00020009 },
                meas.Values.Where(m => m.Name.StartsWith("CylStates")).Select(m => m.EcuAddress.Address));

            // functions from the | groups
            Assert.Equal(new[] { "Limits", "Fuel", "Idle", "Spark", "Sensors" }, functions["Engine"].SubFunctions);
            Assert.Equal(new[] { "FuelMode", "FuelMap" }, functions["Fuel"].DefCharacteristics);
            Assert.Equal(new[] { "DiagFlags" }, functions["Diag"].DefCharacteristics);
            Assert.Equal(new[] { "StatusBits" }, functions["Diag"].OutMeasurements);
            Assert.Equal(new[] { "Lamp", "Codes", "Status" }, functions["Diag"].SubFunctions);
            Assert.Equal(new[] { "StatusBits.Running", "StatusBits.Cranking" }, functions["Status"].OutMeasurements);
        }

        [Fact]
        public void SameGroupNameUnderAnotherParentGetsAUniqueFunctionName()
        {
            // Fuel appears under two parents, so the second one gets the suffix _1; spaces around
            // | are dropped, and a group starting with a digit gets a leading underscore.
            Module module = Transform(null, Var("A", ClassID.var, "Engine|Fuel"), Var("B", ClassID.var, "Trans | Fuel"), Var("C", ClassID.var, "2nd gear"));
            var functions = module.Functions.ToDictionary(f => f.Name);

            Assert.Equal(new[] { "Fuel" }, functions["Engine"].SubFunctions);
            Assert.Equal(new[] { "Fuel_1" }, functions["Trans"].SubFunctions);
            Assert.Equal(new[] { "B" }, functions["Fuel_1"].DefCharacteristics);
            Assert.Equal(new[] { "C" }, functions["_2nd_gear"].DefCharacteristics);
        }

        [Fact]
        public void MissingPrelookupsAreWarnedAndLeaveTheAxisOut()
        {
            MessageList log = new MessageList();
            // The prelookup is passed after the map that names it, so lookups must not depend on
            // declaration order; Curve's missing prelookup leaves AxisDescrs null, not empty.
            VarDec axis = Var("Axis", ClassID.prelookup);
            VarDec curve = Var("Curve", ClassID.interpolation_1d);
            curve.Prelookup = "Nowhere";
            VarDec map = Var("Map", ClassID.interpolation_2d);
            map.ColPrelookup = "Axis";
            map.RowPrelookup = "Nowhere";

            var chars = Transform(log, curve, map, axis).Characteristics.ToDictionary(c => c.Name);

            Assert.Null(chars["Curve"].AxisDescrs);
            Assert.Equal("Axis", chars["Map"].AxisDescrs.Single().AxisPtsRef);
            Assert.Equal(new[] { "Unable to find column prelookup 'Nowhere' for 'Curve'", "Unable to find row prelookup 'Nowhere' for 'Map'" },
                log.Texts(MessageCategory.Warning));
        }

        [Fact]
        public void FormatsBecomeAsap2Formats()
        {
            // Each declaration gets a different gain; the test expects four compu methods in
            // declaration order, with "4" becoming "%4.0" and both "6.20" and "1e3" becoming
            // "%8.2".
            string[] formats = { "8.0", "4", "6.20", "1e3" };
            VarDec[] varDecs = formats.Select((f, i) => new VarDec { Name = "V" + i, Class = ClassID.var, Access = "r", Format = f, Gain = i + 1 }).ToArray();

            // a decimal comma in the culture does not change how the format is read
            TestFiles.InCulture("de-DE", () => Assert.Equal(new[] { "%8.0", "%4.0", "%8.2", "%8.2" },
                Transform(null, varDecs).CompuMethods.Select(c => c.Format)));
        }

        [Fact]
        public void Asap2IdentReplacesWhatIsNoIdentifier()
        {
            // Outer spaces are dropped, a leading digit gets an underscore and a hyphen becomes an
            // underscore, while dots and brackets are kept; an all-space name throws
            // IndexOutOfRangeException.
            Assert.Equal("_2nd_gear", Rules.ASAP2Ident(" 2nd gear "));
            Assert.Equal("Fuel_Trim.Map[1]", Rules.ASAP2Ident("Fuel-Trim.Map[1]"));
            Assert.Throws<IndexOutOfRangeException>(() => Rules.ASAP2Ident("  "));
        }
    }
}
