/*
 * Gives every VarDec an address by packing them back to back in two fixed ranges: writable ones
 * from 0x80000000 and all others from 0x40000000. Update visits VarDecs in table-then-item order
 * and matches each by name to a characteristic, measurement or axis of the first module. Bitfield
 * bits and enum-array elements are placed by separate helpers. Each VarDec then advances its
 * range's cursor by CalculateSize, and the two used ranges become the module's memory segments.
 * Name mismatches and unknown sizes are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using LorlaVex.TDB.DataModel;
using LorlaVex.ASAP2.DataModel;

namespace LorlaVex.ASAP2
{
    public class VirtualCalSpaceUpdate : IAddressUpdate
    {
        #region IAddressUpdate

        /// <summary>
        /// A2l, MessageManager and VarDecs must be set before Update. MessageManager may stay null,
        /// which silences all logging.
        /// </summary>
        public A2l A2l { get; set; }

        public IMessageCollector MessageManager { get; set; }

        /// <summary>
        /// Used for the layout and, in CalculateSize, to look up the prelookups that give
        /// interpolation tables their size.
        /// </summary>
        public VarDec[] VarDecs { get; set; }

        public void Update()
        {
            if (VarDecs == null)
            {
                throw new Exception("No VarDecs available");
            }

            if (A2l == null || A2l.Project == null || A2l.Project.Modules == null || A2l.Project.Modules.Length == 0)
            {
                throw new Exception("Invalid ASAP2 file");
            }

            // assume that the provided VarDecs contains VarDecs for both variables and parameters

            sortedVarDecs.Clear();

            // order by table then item -- the byte position in the virtual cal space is determined by that.
            foreach (VarDec v in VarDecs)
            {
                // Table 2, Item 5 gives key 0x20005, so the sorted order is by table and then by
                // item while Item stays below 0x10000. A repeated key makes SortedDictionary.Add
                // throw.
                sortedVarDecs.Add((uint)((v.Table << 16) | v.Item), v);
            }

            // address[0] is the calibration cursor and address[1] the measurement cursor. Their
            // indexes match addressType.
            uint[] address = { calSpaceStart, variableSpaceStart };
            string[] addressType = { "Adjustable", "Measurement" };

            #region Address Updating

            // For a VirtualCalSpace we choose a start location for measurements, a start loation for characteristics and then sequentially
            // add the size of VarDecs to determine their address

            // Characteristics

            Dictionary<string, Characteristic> charLookup = new Dictionary<string, Characteristic>();

            if (A2l.Project.Modules[0].Characteristics != null)
            {
                foreach (Characteristic c in A2l.Project.Modules[0].Characteristics)
                {
                    // Dictionary.Add throws on a repeated name, so duplicate object names in the
                    // module stop the update.
                    charLookup.Add(c.Name, c);
                }
            }

            Dictionary<string, Measurement> measLookup = new Dictionary<string, Measurement>();

            if (A2l.Project.Modules[0].Measurements != null)
            {
                foreach (Measurement m in A2l.Project.Modules[0].Measurements)
                {
                    measLookup.Add(m.Name, m);
                }
            }

            Dictionary<string, AxisPts> axisLookup = new Dictionary<string, AxisPts>();

            if (A2l.Project.Modules[0].AxisPts != null)
            {
                foreach (AxisPts a in A2l.Project.Modules[0].AxisPts)
                {
                    axisLookup.Add(a.Name, a);
                }
            }
                        
            foreach (VarDec v in sortedVarDecs.Values)
            {                                
                // Writable VarDecs are placed in the calibration space, all others in the measurement space.
                int rw = ((v.Access.ToLower().Contains("w"))) ? Array.IndexOf(addressType, "Adjustable") : Array.IndexOf(addressType, "Measurement");
                
                // if the lookup contains the variable, then set the address on the ASAP2 document
                if (charLookup.ContainsKey(v.Name))
                {
                    // Lookups are tried in order characteristics, measurements, axes. A name
                    // present in more than one lookup gets only its characteristic address.
                    charLookup[v.Name].Address = (int)address[rw];
                }
                else if (measLookup.ContainsKey(v.Name))
                {
                    measLookup[v.Name].EcuAddress = new EcuAddress((int)address[rw]);
                }
                else if (axisLookup.ContainsKey(v.Name))
                {
                    axisLookup[v.Name].Address = (int)address[rw];
                }
                else if (v.Class == ClassID.enumarr)
                {
                    // If the VarDec is an enum, there may be no corresponding A2L object.  Enums are 
                    // a specific datatype within the ECU mapping, and therefore deserve specific 
                    // consideration here
                    AddressForEnumFields(v, address[rw], charLookup, measLookup);                   
                }
                else if ((v.Class == ClassID.recarr) || (v.Class == ClassID.record))
                {
                    // For the same reasons as an enum, these types may not be specified
                    AddressForRecordFields(v, address[rw], charLookup, measLookup, axisLookup); 
                }
                else
                {
                    // An unmatched VarDec still advances the cursor below, so later addresses keep
                    // their place in the layout.
                    LogWarning(string.Format("{0} object '{1}' could not be found in ASAP2 file", addressType[rw], v.Name));
                }

                // the bit fields are also their own objects - but are also contained within VarDecs
                if (v.Class == ClassID.bitfield)
                {
                    // This runs even when the bitfield itself was matched above. Every bit gets
                    // the same start address as the whole bitfield.
                    AddressForAllBits(v, address[rw], charLookup, measLookup);
                }

                // The cursor moves after placement. A writable uint16 placed at 0x80000000 moves
                // the calibration cursor to 0x80000002. A size of 0 leaves the next VarDec at the
                // same address.
                address[rw] += CalculateSize(v);
            }

            #endregion

            if (A2l.Project.Modules[0].ModPar == null)
            {
                A2l.Project.Modules[0].ModPar = new ModPar();
            }

            ModPar modpar = A2l.Project.Modules[0].ModPar;

            // Each segment's length is the number of bytes its cursor advanced. If writable
            // VarDecs used 10 bytes, CAL runs from 0x80000000 for 10 bytes; with none, the length
            // is 0.
            modpar.MemorySegments = new MemorySegment[]
            {            
                new MemorySegment("CAL", PrgType.CALIBRATION_VARIABLES, MemoryType.RAM, (int)calSpaceStart, (int)(address[0] - calSpaceStart)),          
                new MemorySegment("MeasRAM", PrgType.DATA, MemoryType.RAM, (int)variableSpaceStart, (int)(address[1] - variableSpaceStart))          
            };

            // One-byte alignment matches the layout above, which adds sizes with no padding
            // between objects.
            A2l.Project.Modules[0].ModCommon.AlignmentByte = new AlignmentDefinition(1);
            A2l.Project.Modules[0].ModCommon.AlignmentFloat32 = new AlignmentDefinition(1);
            A2l.Project.Modules[0].ModCommon.AlignmentFloat64 = new AlignmentDefinition(1);
            A2l.Project.Modules[0].ModCommon.AlignmentLong = new AlignmentDefinition(1);
            A2l.Project.Modules[0].ModCommon.AlignmentWord = new AlignmentDefinition(1);
        }

        /// <summary>
        /// baseAddress is the bitfield's own address. Nothing happens when Bits is null.
        /// </summary>
        void AddressForAllBits(VarDec varDec, uint baseAddress, Dictionary<string, Characteristic> charLookup, Dictionary<string, Measurement> measLookup)
        {
            if (varDec.Bits != null)
            {
                foreach (Bit bit in varDec.Bits)
                {
                    string name = Rules.BitfieldBitName(varDec.Name, bit.Name);

                    if (charLookup.ContainsKey(name))
                    {
                        charLookup[name].Address = (int)baseAddress;
                    }
                    else if (measLookup.ContainsKey(name))
                    {
                        measLookup[name].EcuAddress = new EcuAddress((int)baseAddress);
                    }
                    else
                    {
                        LogWarning(string.Format("Bitfield bit '{0}' could not be found in ASAP2 file", name));
                    }
                }
            }
        }

        void AddressForEnumFields(VarDec varDec, uint baseAddress, Dictionary<string, Characteristic> charLookup, Dictionary<string, Measurement> measLookup)
        {
            // AddItemsFromEnumArr generates no element without both headers, so none can be named.
            if (varDec.RowHeader == null || varDec.RowHeader.EnumDef == null || varDec.ColHeader == null || varDec.ColHeader.EnumDef == null)
            {
                LogWarning(string.Format("EnumArray '{0}' could not be found in ASAP2 file", varDec.Name));
                return;
            }

            // Elements are laid out row by row. With RowLen 2, ColLen 3 and uint16, element (1,0)
            // sits at base + 6.
            int address = (int)baseAddress;
            int size = (int)(SizeOfTypeID(varDec.Type));

            for (int r = 0; r < varDec.RowLen; r++)
            {
                for (int c = 0; c < varDec.ColLen; c++)
                {
                    string name = Rules.EnumArrayElementName(varDec, r, c);

                    if (charLookup.ContainsKey(name))
                    {
                        charLookup[name].Address = address;
                    }
                    else if (measLookup.ContainsKey(name))
                    {
                        measLookup[name].EcuAddress = new EcuAddress(address);
                    }
                    else
                    {
                        LogWarning(string.Format("EnumArray element '{0}' could not be found in ASAP2 file", name));
                    }

                    address += size;
                }
            }
        }

        void AddressForRecordFields(VarDec varDec, uint baseAddress, Dictionary<string, Characteristic> charLookup, Dictionary<string, Measurement> measLookup, Dictionary<string, AxisPts> axisLookup)
        {
            // Records get no per-field addresses; the record is only reported here. Its ByteLen
            // still advances the cursor in Update.
            LogWarning(string.Format("Record element '{0}' could not be found in ASAP2 file", varDec.Name));
        }
        #endregion

        #region Helpers
        
        /// <summary>
        /// Returns a byte count based on the class. Interpolation tables take their dimensions from
        /// their prelookups. Each path that cannot find a size logs an error and returns 0.
        /// </summary>
        uint CalculateSize(VarDec v)
        {
            switch (v.Class)
            {
                case ClassID.record:
                case ClassID.recarr:
                    return v.ByteLen;
                case ClassID.array:
                case ClassID.enumarr:
                    // A 3 by 4 int16 array gives 24 bytes.
                    return (uint)((v.ColLen * v.RowLen) * SizeOfTypeID(v.Type));
                case ClassID.var:
                case ClassID.bitfield:
                case ClassID.@enum:
                    return SizeOfTypeID(v.Type);
                case ClassID.interpolation_1d:
                    // a curve does not contain its size data - we need to find the prelookup to determine the size of the curve

                    foreach (VarDec t in VarDecs)
                    {
                        // The first VarDec with the prelookup's name is used. OrdArrayLen 8 with a
                        // real32 curve gives 32 bytes.
                        if (t.Name == v.Prelookup)
                        {
                            return t.OrdArrayLen * SizeOfTypeID(v.Type);
                        }
                    }

                    LogError(string.Format("Could not follow prelookup '{0}' of table {1}", v.Prelookup, v.Name));
                    break;
                case ClassID.interpolation_2d:                    
                    #pragma warning disable 219

                    VarDec rowPrelookup = null, colPrelookup = null;

                    // The loop does not stop at the first match, so when names repeat, the last
                    // matching VarDec is used.
                    foreach (VarDec t in VarDecs)
                    {
                        if (t.Name == v.RowPrelookup)
                        {
                            rowPrelookup = t;
                        }
                        if (t.Name == v.ColPrelookup)
                        {
                            colPrelookup = t;
                        }
                    }

                    #pragma warning restore 219

                    if (rowPrelookup == null)
                    {
                        LogError(string.Format("Could not follow row prelookup '{0}' of table {1}", v.RowPrelookup, v.Name));
                    }
                    else if (colPrelookup == null)
                    {
                        LogError(string.Format("Could not follow column prelookup '{0}' of table {1}", v.ColPrelookup, v.Name));
                    }
                    else
                    {
                        // A row prelookup with OrdArrayLen 4 and a column prelookup with
                        // OrdArrayLen 5 give 4 × 5 × 4 = 80 bytes for a real32 map.
                        return (uint)((rowPrelookup.OrdArrayLen * colPrelookup.OrdArrayLen) * SizeOfTypeID(v.Type));
                    }
                    break;
                case ClassID.prelookup:
                    return v.OrdArrayLen * SizeOfTypeID(v.Type);
                case ClassID.text:
                    return v.TextLen;
                default:
                    LogError(string.Format("Unable to determine size of {0} with class {1}", v.Name, v.Class));
                    break;
            }

            return 0;
        }
        
        /// <summary>
        /// Returns the element size in bytes. UINT3 and SINT3 count as 3 bytes, and any other type
        /// gives 0, which makes every size derived from it 0.
        /// </summary>
        internal static uint SizeOfTypeID(TypeID source)
        {
            if ((source == TypeID.int8) || (source == TypeID.uint8) || (source == TypeID.@char))
            {
                return sizeof(byte);
            }
            else if ((source == TypeID.uint16) || (source == TypeID.int16))
            {
                return sizeof(ushort);
            }
            else if ((source == TypeID.UINT3) || (source == TypeID.SINT3))
            {
                return 3;
            }
            else if ((source == TypeID.uint32) || (source == TypeID.int32))
            {
                return sizeof(uint);
            }
            else if (source == TypeID.real32)
            {
                return sizeof(float);
            }
            else if (source == TypeID.real64)
            {
                return sizeof(double);
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #region Logging
        
        void LogError(string src)
        {
            if (MessageManager != null)
            {
                MessageManager.Add(new Message(MessageCategory.Error, src));
            }
        }

        void LogWarning(string src)
        {
            if (MessageManager != null)
            {
                MessageManager.Add(new Message(MessageCategory.Warning, src));
            }
        }

        void LogDetail(string src)
        {
            if (MessageManager != null)
            {
                MessageManager.Add(new Message(MessageCategory.Detail, src));
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Keyed by (Table &lt;&lt; 16) | Item and cleared at the start of each Update.
        /// </summary>
        SortedDictionary<uint, VarDec> sortedVarDecs = new SortedDictionary<uint, VarDec>();

        /// <summary>
        /// Start of the writable range and address of the CAL segment.
        /// </summary>
        uint calSpaceStart = 0x80000000;

        /// <summary>
        /// Start of the range for VarDecs without "w" access and address of the MeasRAM segment.
        /// </summary>
        uint variableSpaceStart = 0x40000000;

        #endregion
    }
}
