/*
 * Checks how VirtualCalSpaceUpdate assigns addresses after MotoTuneDLLTransform has built the A2L
 * model from variable declarations; the Update helper runs both steps and returns the first
 * module. One test lays out the bundled example and checks addresses in the 0x80000000 and
 * 0x40000000 spaces, along with the resulting memory segments. The other tests build small
 * declaration lists and read where a trailing After variable lands. That position shows how much
 * room each earlier entry took, and the tests also check which warnings or errors were logged.
 */
using System.Linq;

using LorlaVex.ASAP2.DataModel;
using LorlaVex.TDB.DataModel;
using Xunit;

namespace LorlaVex.ASAP2.Tests
{
    public class VirtualCalSpaceUpdateTests
    {
        static Module Update(MotoTuneDll vardecs, MessageList log)
        {
            // The second argument is passed as null; Update then fills in addresses on this model
            // and writes any warnings and errors to log.
            A2l a2l = new MotoTuneDLLTransform().Transform(vardecs, null);
            new VirtualCalSpaceUpdate { A2l = a2l, MessageManager = log, VarDecs = vardecs.VarDecs }.Update();
            return a2l.Project.Modules[0];
        }

        [Fact]
        public void UpdateLaysOutBothSpacesAndTheirSegments()
        {
            MessageList log = new MessageList();
            Module module = Update(MotoTuneDll.Load(TestFiles.Example("vardec.xml")), log);
            var chars = module.Characteristics.ToDictionary(c => c.Name);
            var meas = module.Measurements.ToDictionary(m => m.Name);

            // EngSpeedLimit at offset 0 and IdleTargets at offset 3 show items packed without
            // padding, which matches the alignment border of 1 asserted below. The unchecked casts
            // keep the high-bit addresses as negative int values.
            Assert.Equal(unchecked((int)0x80000000), chars["EngSpeedLimit"].Address);
            Assert.Equal(unchecked((int)0x80000003), chars["IdleTargets"].Address);
            Assert.Equal(unchecked((int)0x8000000B), chars["DiagFlags"].Address);
            // A member of DiagFlags is expected at the same address as DiagFlags itself.
            Assert.Equal(unchecked((int)0x8000000B), chars["DiagFlags.MilEnable"].Address);
            Assert.Equal(unchecked((int)0x8000001C), module.AxisPts.Single(a => a.Name == "RpmAxis").Address);
            Assert.Equal(unchecked((int)0x80000042), chars["FuelMap"].Address);
            Assert.Equal(unchecked((int)0x800000A2), chars["GearTrims"].Address);

            // Measurements sit in a second space starting at 0x40000000, and the characteristic
            // SwVersion is expected there too, between measurement addresses.
            Assert.Equal(0x40000000, meas["EngineSpeed"].EcuAddress.Address);
            Assert.Equal(0x4000000B, meas["StatusBits.Cranking"].EcuAddress.Address);
            Assert.Equal(0x4000000D, chars["SwVersion"].Address);
            Assert.Equal(0x40000017, meas["CylStates.Bank_2.Cyl_A"].EcuAddress.Address);

            MemorySegment[] segments = module.ModPar.MemorySegments;
            Assert.Equal(new[] { "CAL", "MeasRAM" }, segments.Select(s => s.Name));
            Assert.Equal(PrgType.CALIBRATION_VARIABLES, segments[0].PrgType);
            // The calibration segment is expected to cover 204 bytes, and the RAM data segment 25.
            Assert.Equal(204, segments[0].Size);
            Assert.Equal(PrgType.DATA, segments[1].PrgType);
            Assert.Equal(MemoryType.RAM, segments[1].MemoryType);
            Assert.Equal(25, segments[1].Size);
            Assert.Equal(1, module.ModCommon.AlignmentWord.AlignmentBorder);
            Assert.Empty(log.Texts(MessageCategory.Error));
        }

        [Fact]
        public void MapOverOnePrelookupTakesItsSquare()
        {
            VarDec axis = new VarDec { Name = "Axis", Class = ClassID.prelookup, Access = "rw", Type = TypeID.uint16, OrdArrayLen = 4, Item = 1 };
            VarDec map = new VarDec { Name = "Map", Class = ClassID.interpolation_2d, Access = "rw", Type = TypeID.uint16, RowPrelookup = "Axis", ColPrelookup = "Axis", Item = 2 };
            VarDec after = new VarDec { Name = "After", Class = ClassID.var, Access = "rw", Type = TypeID.uint8, Item = 3 };
            MessageList log = new MessageList();

            Module module = Update(new MotoTuneDll(new[] { axis, map, after }), log);

            // Axis holds 4 uint16 values, 8 bytes. Map uses Axis for both rows and columns, so its
            // 4 × 4 uint16 values take 32 bytes, putting After at 0x80000008 + 32.
            Assert.Equal(unchecked((int)0x80000008 + 32), module.Characteristics.Single(c => c.Name == "After").Address);
            Assert.Empty(log.Texts(MessageCategory.Error));
        }

        [Fact]
        public void EnumArrayWithoutHeadersGivesNoObjectButTakesItsRoom()
        {
            HeaderEnum header = new HeaderEnum { EnumDef = new EnumDef { Items = new[] { new NamedValue("A", 0), new NamedValue("B", 1) } } };
            VarDec trims = new VarDec { Name = "Trims", Class = ClassID.enumarr, Access = "rw", Type = TypeID.uint16, ColLen = 2, RowLen = 2, RowHeader = header, Item = 1 };
            VarDec states = new VarDec { Name = "States", Class = ClassID.enumarr, Access = "r", Type = TypeID.uint8, ColLen = 2, RowLen = 1, Item = 2 };
            VarDec after = new VarDec { Name = "After", Class = ClassID.var, Access = "rw", Type = TypeID.uint8, Item = 3 };
            MessageList log = new MessageList();

            Module module = Update(new MotoTuneDll(new[] { trims, states, after }), log);

            // Only After becomes a characteristic. It lands at offset 8 because Trims, 2 × 2
            // uint16 values, still took 8 bytes; if the read-only States had counted here, After
            // would be at offset 10.
            Assert.Equal(unchecked((int)0x80000008), module.Characteristics.Single().Address);
            // States yields no measurement either, and each array raises one warning in
            // declaration order.
            Assert.Null(module.Measurements);
            Assert.Equal(new[] { "EnumArray 'Trims' could not be found in ASAP2 file", "EnumArray 'States' could not be found in ASAP2 file" },
                log.Texts(MessageCategory.Warning));
        }

        [Fact]
        public void CurveWithoutItsPrelookupTakesNoRoom()
        {
            VarDec curve = new VarDec { Name = "Curve", Class = ClassID.interpolation_1d, Access = "rw", Type = TypeID.uint16, Prelookup = "Gone", Item = 1 };
            VarDec after = new VarDec { Name = "After", Class = ClassID.var, Access = "rw", Type = TypeID.uint8, Item = 2 };
            MessageList log = new MessageList();

            Module module = Update(new MotoTuneDll(new[] { curve, after }), log);

            // After starts at the base address, so the curve whose prelookup cannot be found
            // reserved no bytes; a single error names the missing prelookup.
            Assert.Equal(unchecked((int)0x80000000), module.Characteristics.Single(c => c.Name == "After").Address);
            Assert.Equal(new[] { "Could not follow prelookup 'Gone' of table Curve" }, log.Texts(MessageCategory.Error));
        }
    }
}
