using System;
using System.Collections.Generic;
using System.Globalization;
using LorlaVex.ASAP2.DataModel;
using LorlaVex.TDB.DataModel;

namespace LorlaVex.ASAP2
{
	/// <summary>
	/// Class for Transforming a MotoTune DLL to an ASAP2 project
	/// </summary>
	class MotoTuneDLLTransform
	{
		MotoTuneDll motoTuneDll;
		A2l a2l;
		IMessageCollector messages;

		List<string> asap2Names;
		List<CharacteristicToAxes> needsAxisDesc;
		Dictionary<string, CompuMethod> compuMethodLookup;
		Dictionary<string, RecordLayout> recordLayoutLookup;
		Dictionary<string, CompuVtab> compuVtabLookup;
		Dictionary<string, Function> functionLookup;
		Dictionary<string, AxisPts> axisLookup;
		Dictionary<string, string> groupToFunctionName;
		Dictionary<string, int> functionNameUsage;

		/// <summary>
		/// Transforms the source data into an ASAP2 project.
		/// </summary>
		/// <exception cref="ArgumentNullException">source is null</exception>
		public A2l Transform(MotoTuneDll source, IMessageCollector messageCollector)
		{
			// The collector may be null, in which case the Log methods drop every message.
			if (source == null) 
				throw new ArgumentNullException("source");

			// Make the source object model available to all functions
			this.motoTuneDll = source;

			// Make the message collector available to all functions
			this.messages = messageCollector;

			// Create the tracking collection for names that have been used
			this.asap2Names = new List<string>();

			// Create the lookup dictionaries
			this.compuMethodLookup = new Dictionary<string, CompuMethod>();
			this.recordLayoutLookup = new Dictionary<string, RecordLayout>();
			this.compuVtabLookup = new Dictionary<string, CompuVtab>();
			this.functionLookup = new Dictionary<string, Function>();
			this.axisLookup = new Dictionary<string, AxisPts>();

			// Create the collection of characteristics that need axis descriptions
			this.needsAxisDesc = new List<CharacteristicToAxes>();

			// Together with groupToFunctionName this maps raw group paths to unique function names
			// for the whole run. It is reset on each Transform call.
			this.functionNameUsage = new Dictionary<string, int>();
			this.groupToFunctionName = new Dictionary<string, string>();

			// Create the A2L project
			this.a2l = new A2l();

			// Add the outer wrapping elements
			this.AddProject();
			// The module has to exist before AddVarDecs runs, because every Add call targets
			// Modules[0].
			this.AddModule();
			this.AddVarDecs(this.motoTuneDll.VarDecs);

			// Add the custom ASAP2 (RENNOVIA) elements
			this.AddFunctions();
			// This must run after AddVarDecs, because curves and maps can name prelookups that are
			// declared later in the list, and axisLookup fills only as prelookups are converted.
			this.AddAxisDescriptions();

			return this.a2l;
		}

		private void AddAxisDescriptions()
		{
			// Loop thru the characteristics
			foreach (CharacteristicToAxes characteristic in this.needsAxisDesc)
			{
				// Create a list to contain the axes
				List<AxisDescr> axisDescriptors = new List<AxisDescr>();
				// A characteristic with no resolvable axes keeps AxisDescrs unset and produces a
				// warning.
				string charName = characteristic.Characteristic.Name;

				// If there is an X-axis
				if (!string.IsNullOrEmpty(characteristic.XAxisName) && this.axisLookup.ContainsKey(characteristic.XAxisName))
				{
					// Append the X axis
					axisDescriptors.Add(new AxisDescr(this.axisLookup[characteristic.XAxisName]));

					// If there is a Y-axis
					if (!string.IsNullOrEmpty(characteristic.YAxisName))
					{
						// If there is an axis
						if (this.axisLookup.ContainsKey(characteristic.YAxisName))
						{
							// Append the Y axis
							axisDescriptors.Add(new AxisDescr(this.axisLookup[characteristic.YAxisName]));
						}
						else
						{
							this.LogWarning(string.Format("Unable to find row prelookup '{0}' for '{1}'", characteristic.YAxisName, charName));
						}
					}
				}
				else
				{
					// A missing or unknown X axis is reported as a missing column even when a Y
					// axis exists, and the Y axis is then never checked.
					this.LogWarning(string.Format("Unable to find column prelookup '{0}' for '{1}'", characteristic.XAxisName, charName));
				}

				// If there are axis descriptors
				if (axisDescriptors.Count > 0)
				{
					// Copy the list into the ASAP2 object
					characteristic.Characteristic.AxisDescrs = axisDescriptors.ToArray();
				}
			}
		}

		void AddFunctions()
		{
			foreach (Function function in this.functionLookup.Values)
				this.a2l.Project.Modules[0].Add(function);
		}

		void AddModule()
		{
			// Instantiate and assign a new module
			this.a2l.Project.Modules = new Module[] { new Module() };

			// Set the name of the module
			this.a2l.Project.Modules[0].Name = System.IO.Path.GetFileNameWithoutExtension(this.motoTuneDll.DllName);
			this.a2l.Project.Modules[0].ModCommon = new ModCommon();
			this.a2l.Project.Modules[0].ModCommon.ByteOrder = new ByteOrderDefinition();
			// MSB_LAST is the little-endian byte order, and it applies to the whole module.
			this.a2l.Project.Modules[0].ModCommon.ByteOrder.ByteOrder = ByteOrder.MSB_LAST;
		}

		void AddProject()
		{
			this.a2l.Project = new Project();
		}

		void AddVarDecs(VarDec[] varDecs)
		{
			if (varDecs == null)
				return;

			foreach (VarDec varDec in varDecs)
			{
				// If this has already been converted
				if (this.asap2Names.Contains(varDec.Name))
					continue;

				// Assume a known type
				bool isSupported = true;

				// If this variable can be written
				if (varDec.Access.ToLower().Contains("w"))
				{
					switch (varDec.Class)
					{
						case ClassID.var:
						case ClassID.@enum:
							AddCharacteristicVar(varDec);
							break;
						case ClassID.array:
							AddCharacteristicArray(varDec);
							break;
						case ClassID.bitfield:
							AddCharacteristicBitfield(varDec);
							break;
						case ClassID.text:
							AddCharacteristicText(varDec, null);
							break;
						case ClassID.prelookup:
							AddPrelookup(varDec);
							break;
						case ClassID.interpolation_1d:
							AddCharacteristicCurve(varDec);
							break;
						case ClassID.interpolation_2d:
							AddCharacteristicMap(varDec);
							break;
						case ClassID.enumarr:
							this.ProcessEnumArr(varDec, true);
							break;
						case ClassID.record:
						case ClassID.recarr:
							AddItemsFromRecord(varDec, true);
							break;
						default:
							isSupported = false;
							break;
					}
				}
				else
				{
					switch(varDec.Class)
					{
						case ClassID.var:
						case ClassID.@enum:
							AddMeasurementVar(varDec);
							break;
						case ClassID.array:
							AddMeasurementArray(varDec);
							break;
						case ClassID.bitfield:
							AddMeasurementBitfield(varDec);
							break;
						case ClassID.text:
							// Read-only strings still become ASCII characteristics, marked
							// ReadOnly, because measurements are not used for text.
							AddCharacteristicText(varDec, new ReadOnly());
							break;
						case ClassID.enumarr:
							this.AddItemsFromEnumArr(varDec, false);
							break;
						default:
							isSupported = false;
							break;
					}
				}

				// If the class is supported
				if(isSupported)
					// Add the name to the list of used names
					asap2Names.Add(varDec.Name);
			}
		}
		private void AddItemsFromRecord(VarDec varDec, bool isCharacteristic)
		{
			this.LogWarning(string.Format("Records and Record Arrays are not supported.  No items generated for '{0}'", varDec.Name));
		}

		private void ProcessEnumArr(VarDec varDec, bool isCharacteristic)
		{
			// Do not support geometries other than 1D and 2D. Without both headers it goes on to
			// AddItemsFromEnumArr, which generates nothing for it.
			if (isCharacteristic && (varDec.ColEnum == null || varDec.ColEnum.Length == 0) &&
				varDec.ColHeader != null && varDec.ColHeader.EnumDef != null && varDec.RowHeader != null && varDec.RowHeader.EnumDef != null)
			{
				// Create the characteristic
				Characteristic characteristic = CreateCharacteristicCommon(varDec, CharacteristicType.VAL_BLK);

				// Add the row and column dims
				characteristic.MatrixDim = new MatrixDim((short)varDec.ColLen, (short)varDec.RowLen);

				// A clone is taken so the header enum can be swapped in and its names rewritten
				// without touching varDec.
				VarDec tempVarDec = varDec.Clone();

				tempVarDec.Enum = new EnumDef(varDec.ColHeader.EnumDef);

				foreach (NamedValue val in tempVarDec.Enum.Items)
					val.Name = Rules.ASAP2Ident(val.Name);

				// Create the X (a.k.a column) axis
				AxisDescr axisX = new AxisDescr();
				axisX.Attribute = AxisAttribute.FIX_AXIS;
				axisX.Conversion = AddCompuMethod(tempVarDec);
				axisX.MaxAxisPoints = (short)varDec.ColLen;
				axisX.LowerLimit = 0;
				// The upper limit is the length itself, one past the last index, while the axis
				// points run from 0 to ColLen-1.
				axisX.UpperLimit = varDec.ColLen;

				// Fill the fix axis par list with a number array starting at 0
				List<double> tempList = new List<double>();

				for (int index = 0; index < varDec.ColLen; index++)
					tempList.Add(index);

				axisX.FixAxisParList = new FixAxisParList(tempList.ToArray());

				tempVarDec.Enum = new EnumDef(varDec.RowHeader.EnumDef);

				foreach (NamedValue val in tempVarDec.Enum.Items)
					val.Name = Rules.ASAP2Ident(val.Name);

				AxisDescr axisY = new AxisDescr();
				axisY.Attribute = AxisAttribute.FIX_AXIS;
				axisY.Conversion = AddCompuMethod(tempVarDec);
				axisY.MaxAxisPoints = (short)varDec.RowLen;
				axisY.LowerLimit = 0;
				axisY.UpperLimit = varDec.RowLen;

				// Fill the fix axis par list with a number array starting at 0
				tempList = new List<double>();

				for (int index = 0; index < varDec.RowLen; index++)
					tempList.Add(index);

				axisY.FixAxisParList = new FixAxisParList(tempList.ToArray());

				// Add the axes
				characteristic.AxisDescrs = new AxisDescr[] { axisX, axisY };

				// Add the characteristic to the module
				this.a2l.Project.Modules[0].Add(characteristic);
			}
			else
			{
				this.AddItemsFromEnumArr(varDec, isCharacteristic);
			}
		}

		private void AddItemsFromEnumArr(VarDec varDec, bool isCharacteristic)
		{
			// Abort if missing definition components
			// abort if there are not column and row headers 
			if (varDec.RowHeader == null || varDec.RowHeader.EnumDef == null || varDec.RowHeader.EnumDef.Items == null)
				return;

			// column header(s)
			if (varDec.ColHeader == null || varDec.ColHeader.EnumDef == null || varDec.ColHeader.EnumDef.Items == null)
				return;

			// Abort if different numbers of enumerations and max row/col lengths
			if (varDec.RowHeader.EnumDef.Items.Length != varDec.RowLen || varDec.ColHeader.EnumDef.Items.Length != varDec.ColLen)
				return;

			Array colEnumLookup = Array.CreateInstance(typeof(NamedValue[]), varDec.ColLen);

			if (varDec.ColEnum != null)
			{
				foreach (ColumnEnum columnEnum in varDec.ColEnum)
				{
					// A Column outside 0..ColLen-1 makes SetValue throw.
					colEnumLookup.SetValue(columnEnum.EnumDef.Items, columnEnum.Column);
				}
			}

			// loop thru each row and column
			for (int row = 0; row < varDec.RowLen; row++)
			{
				for (int col = 0; col < varDec.ColLen; col++)
				{
					// Create a copy of the vardec
					VarDec tempVarDec = varDec.Clone();

					// Blank out multi-value definition components
					tempVarDec.Enum = new EnumDef();
					// make sure the column enumerator is definied
					if (colEnumLookup.GetValue(col) != null)
						// Fill in the single value definition components for the column number
						tempVarDec.Enum.Items  = colEnumLookup.GetValue(col) as NamedValue[];

					// Rename it
					tempVarDec.Name = Rules.EnumArrayElementName(varDec, row, col);

					// Place it row by row after the elements before it, as AddressForEnumFields does
					tempVarDec.Item = varDec.Item + (int)((row * varDec.ColLen + col) * VirtualCalSpaceUpdate.SizeOfTypeID(varDec.Type));

					// Blank out the length to make it be a scalar
					tempVarDec.RowLen = 0;
					// With both lengths at zero the copy is treated as a scalar.
					tempVarDec.ColLen = 0;

					// Add the expanded top level entity
					if (isCharacteristic)
						this.a2l.Project.Modules[0].Add(this.CreateCharacteristicCommon(tempVarDec, CharacteristicType.VALUE));
					else
						this.a2l.Project.Modules[0].Add(this.CreateMeasurementCommon(tempVarDec));
				}
			}
		}

		void AddMeasurementArray(VarDec varDec)
		{
			Measurement measurement = CreateMeasurementCommon(varDec);

			// Add the row and column dims
			measurement.MatrixDim = new MatrixDim((short)varDec.ColLen, (short)varDec.RowLen);

			this.a2l.Project.Modules[0].Add(measurement);
		}

		void AddMeasurementBitfield(VarDec varDec)
		{
			Measurement measurement = CreateMeasurementCommon(varDec);

			// Create a measurement for each bit
			if (varDec.Bits != null)
			{
				foreach (Bit bit in varDec.Bits)
				{
					// Add the measurement for the bit
					AddMeasurementBitfieldBit(bit, varDec.Name, measurement.DataType, measurement.EcuAddress.Address);
				}
			}

			// Set the limits based on the data type
			double[] limits = RangeFromTypeID(varDec.Type);
			measurement.LowerLimit = limits[0];
			measurement.UpperLimit = limits[1];

			this.a2l.Project.Modules[0].Add(measurement);
		}

		void AddMeasurementBitfieldBit(Bit varDecBit, string rootName, DataType dataType, int defaultAddress)
		{
			// Instantiate the measurement
			Measurement measurement = new Measurement();

			// Name the measurement (expand with the table-item as a two-word hex value)
			measurement.Name = Rules.BitfieldBitName(rootName, varDecBit.Name);
			measurement.LongIdentifier = varDecBit.Help;
			measurement.DataType = dataType;
			measurement.LowerLimit = 0; // False
			measurement.UpperLimit = 1; // True
			measurement.EcuAddress = new EcuAddress(defaultAddress);

			// Create an enumerated conversion table for the bit
			VarDec tempVarDec = new VarDec();
			tempVarDec.Enum = new EnumDef();
			tempVarDec.Enum.Items = new NamedValue[2] { 
						new NamedValue(varDecBit.FalseText, 0), 
						new NamedValue(varDecBit.TrueText, 1)
					};
			tempVarDec.Format = "1.0"; // only one digit is needed (0 or 1)

			// Add the compu method
			measurement.Conversion = AddCompuMethod(tempVarDec);

			// Add the bit mask to extract just this bit
			measurement.BitMask = new BitMask(1 << varDecBit.BitNumber);

			AddFunction(varDecBit.Group, Rules.BitfieldBitName(rootName, varDecBit.Name), true);

			this.a2l.Project.Modules[0].Add(measurement);
		}

		void AddMeasurementVar(VarDec varDec)
		{
			Measurement measurement = CreateMeasurementCommon(varDec);

			// Add the measurement
			this.a2l.Project.Modules[0].Add(measurement);
		}

		Measurement CreateMeasurementCommon(VarDec varDec)
		{
			Measurement measurement = new Measurement();

			measurement.Name = varDec.Name;
			measurement.LongIdentifier = varDec.Help;
			measurement.DataType = ConvertTypeID(varDec.Type);
			measurement.LowerLimit = varDec.Min;
			measurement.UpperLimit = varDec.Max;
			// The ECU address packs the table number into the high 16 bits and the item into the
			// low 16, e.g. table 3, item 0x0010 gives 0x00030010. An item above 0xFFFF would spill
			// into the table bits.
			measurement.EcuAddress = new EcuAddress((varDec.Table << 16) | varDec.Item);

			// Add the conversion (using the first stage and immediately returning the generated reference string into the child property)
			measurement.Conversion = AddCompuMethod(varDec);

			AddFunction(varDec.Group, varDec.Name, true);

			return measurement;
		}

		void AddPrelookup(VarDec varDec)
		{
			// Instantiate and assign the item
			AxisPts prelookup = new AxisPts();

			// Assign the common elements
			prelookup.Name = varDec.Name;
			prelookup.LongIdentifier = varDec.Help;
			prelookup.Address = (varDec.Table << 16) | varDec.Item;

			// Add any input quantity
			if (!string.IsNullOrEmpty(varDec.Input))
				// Add the axis input
				prelookup.InputQuantity = varDec.Input;

			// Add the deposit record layout object and copy the new name
			prelookup.Deposit = AddRecordLayout(varDec, true);

			// Add the conversion (using the first stage and immediately returning the generated reference string into the child property)
			prelookup.Conversion = AddCompuMethod(varDec);
			// The axis size comes from OrdArrayLen and is cast to short.
			prelookup.MaxAxisPoints = (short)varDec.OrdArrayLen;
			prelookup.LowerLimit = varDec.Min;
			prelookup.UpperLimit = varDec.Max;

			// Add the prelookup
			this.a2l.Project.Modules[0].Add(prelookup);

			// Add the axis to the lookup collection
			this.axisLookup.Add(varDec.Name, prelookup);
		}

		void AddCharacteristicCurve(VarDec varDec)
		{
			// Create the characteristic
			Characteristic characteristic = this.CreateCharacteristicCommon(varDec, CharacteristicType.CURVE);

			this.needsAxisDesc.Add(new CharacteristicToAxes(characteristic, varDec.Prelookup, null));

			// Add the characteristic
			this.a2l.Project.Modules[0].Add(characteristic);
		}

		void AddCharacteristicMap(VarDec varDec)
		{
			// Create the characteristic
			Characteristic characteristic = this.CreateCharacteristicCommon(varDec, CharacteristicType.MAP);

			this.needsAxisDesc.Add(new CharacteristicToAxes(characteristic, varDec.ColPrelookup, varDec.RowPrelookup));

			// Add the characteristic
			this.a2l.Project.Modules[0].Add(characteristic);
		}

		/// <summary>
		/// Adds the characteristic text with a ReadOnly when the vardec is in read-only memory
		/// </summary>
		/// <param name="varDec">The var dec.</param>
		void AddCharacteristicText(VarDec varDec, ReadOnly readOnly)
		{
			// Create the characteristic
			Characteristic characteristic = this.CreateCharacteristicCommon(varDec, CharacteristicType.ASCII);

			// Add the row and column dims
			characteristic.MatrixDim = new MatrixDim((short)varDec.TextLen, 1);

			// Set the limits for all strings
			characteristic.LowerLimit = 0;
			characteristic.UpperLimit = 255;

			characteristic.ReadOnly = readOnly;

			// Add the characteristic
			this.a2l.Project.Modules[0].Add(characteristic);
		}

		void AddCharacteristicArray(VarDec varDec)
		{
			Characteristic characteristic = this.CreateCharacteristicCommon(varDec, CharacteristicType.VAL_BLK);

			// Add the row and column dims
			characteristic.MatrixDim = new MatrixDim((short)varDec.ColLen, (short)varDec.RowLen);

			// Add the characteristic
			this.a2l.Project.Modules[0].Add(characteristic);
		}

		void AddCharacteristicBitfield(VarDec varDec)
		{
			// Create the characteristic (bitfields create many or no top level parameters)
			Characteristic characteristic = this.CreateCharacteristicCommon(varDec, CharacteristicType.VALUE);

			// Create a characteristic for each bit
			if (varDec.Bits != null)
			{
				foreach(Bit bit in varDec.Bits)
				{
					// Add characteristic for bit
					AddCharacteristicBitfieldBit(bit, varDec.Name, characteristic.Address, characteristic.Deposit);
				}
			}

			// Set the limits based on the data type
			double[] limits = RangeFromTypeID(varDec.Type);
			characteristic.LowerLimit = limits[0];
			characteristic.UpperLimit = limits[1];
			
			// Add the characteristic
			this.a2l.Project.Modules[0].Add(characteristic);
		}

		void AddCharacteristicBitfieldBit(Bit varDecBit, string rootName, int defaultAddress, string recordLayout)
		{
			// Instantiate the characteristic
			Characteristic characteristic = new Characteristic();

			// Name the characteristic (expand with the table-item as a two-word hex value)
			characteristic.Name = Rules.BitfieldBitName(rootName, varDecBit.Name);
			characteristic.LongIdentifier = varDecBit.Help;
			characteristic.Type = CharacteristicType.VALUE;
			characteristic.Address = defaultAddress; // all bits of a bit field are in same address location
			characteristic.Deposit = recordLayout; // so we just reuse the record layout

			// Determine where in the byte it resides
			characteristic.BitMask = new BitMask(1 << varDecBit.BitNumber);

			// Create an enumerated conversion table for the bit
			VarDec tempVarDec = new VarDec();
			tempVarDec.Enum = new EnumDef();
			tempVarDec.Enum.Items = new NamedValue[2] { 
						new NamedValue(varDecBit.FalseText, 0), 
						new NamedValue(varDecBit.TrueText, 1)
					};
			tempVarDec.Format = "1.0"; // only one digit is needed (0 or 1)

			// Add the compu method
			characteristic.Conversion = AddCompuMethod(tempVarDec);

			// Set the limits of the conversion to 0 = false and 1 = true
			characteristic.LowerLimit = 0;
			characteristic.UpperLimit = 1;

			// Add the characteristic to the lookup
			AddFunction(varDecBit.Group, Rules.BitfieldBitName(rootName, varDecBit.Name), false);

			// Add the characteristic
			this.a2l.Project.Modules[0].Add(characteristic);
		}

		void AddCharacteristicVar(VarDec varDec)
		{
			Characteristic characteristic = this.CreateCharacteristicCommon(varDec, CharacteristicType.VALUE);

			// Add the characteristic
			this.a2l.Project.Modules[0].Add(characteristic);
		}

		/// <summary>
		/// Adds common elements to the characteristic
		/// </summary>
		Characteristic CreateCharacteristicCommon(VarDec varDec, CharacteristicType type)
		{
			// Instantiate and assign the item
			Characteristic characteristic = new Characteristic();

			// Assign the common elements
			characteristic.Name = varDec.Name;
			characteristic.LongIdentifier = varDec.Help;
			characteristic.Type = type;
			characteristic.Address = (varDec.Table << 16) | varDec.Item;

			// Add the deposit record layout object and copy the new name
			characteristic.Deposit = this.AddRecordLayout(varDec, false);

			// Add the conversion (using the first stage and immediately returning the generated reference string into the child property)
			characteristic.Conversion = this.AddCompuMethod(varDec);
			characteristic.LowerLimit = varDec.Min;
			characteristic.UpperLimit = varDec.Max;

			// Add to the group
			this.AddFunction(varDec.Group, varDec.Name, false);

			return characteristic;
		}

		/// <summary>
		/// Adds a measurement or characteristic to a function.  The function is created if necessary and it also creates and adds a sub-function structure if needed.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <param name="name">The name.</param>
		/// <param name="isMeasurement">if set to <c>true</c> [is measurement].</param>
		private void AddFunction(string group, string name, bool isMeasurement)
		{
			// abort if the is no group
			if (string.IsNullOrEmpty(group))
				return;

			// Keep the group unique
			group = this.GroupWithUniqueFields(group);

			// Create the function
			Function function = null;

			// Lookup the function
			if (this.functionLookup.ContainsKey(group))
			{
				// Assign the existing function
				function = this.functionLookup[group];
			}
			else
			{
				// Blow apart the group delimited by pipes
				string[] parts = group.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

				// Trim off the whitespace
				for (int index = 0; index < parts.Length; index++)
					parts[index] = parts[index].Trim();

				// Create a function named per the last token
				function = new Function();
				// Only the last path token names the function. GroupWithUniqueFields has already
				// suffixed it, so names from different paths do not clash.
				function.Name = parts[parts.Length - 1]; // Use the last item to form the name 

				// Add the function to the collection
				this.functionLookup.Add(group, function);

				// Add the intermediates
				if (parts.Length > 1)
				{
					// Remove the last item
					Array.Resize<string>(ref parts, parts.Length - 1);

					// Reverse the order (with the result function will add the new function to the first-created intermediate not the deepest child function)
					Array.Reverse(parts);

					// Getting the last index and using substring and trim to whip thru the intermediate development
					int lastIndex = group.LastIndexOf('|');
					// group now holds the parent path. It matches the keys stored in
					// functionLookup because the " | " separators trim back to the same text.
					group = group.Substring(0, lastIndex).Trim();

					// Track the latest function to avoid unnecessary lookups into the dictionary and list processing
					Function currentSubFunction = function;

					// parts is reversed, so the walk runs from the immediate parent up to the root
					// while group shortens by one level each pass.
					foreach (string part in parts)
					{
						Function intermediateFunction = null;
						bool isFound = false;

						if (this.functionLookup.ContainsKey(group))
						{
							isFound = true;
							intermediateFunction = this.functionLookup[group];
						}
						else
						{
							// Assign the intermediate based on the part
							intermediateFunction = new Function();
							intermediateFunction.Name = part;

							// Add the new intermediate function to the generated lookup
							this.functionLookup.Add(group, intermediateFunction);
						}

						// Add the current function as the sub-function
						List<string> subFuncs = new List<string>();

						if (intermediateFunction.SubFunctions != null)
							subFuncs.AddRange(intermediateFunction.SubFunctions);

						// Sub-functions are listed once per parent, even when several leaves reach
						// the same intermediate.
						if (!subFuncs.Contains(currentSubFunction.Name))
						{
							subFuncs.Add(currentSubFunction.Name);
							intermediateFunction.SubFunctions = subFuncs.ToArray();
						}

						// An existing intermediate already has its own ancestors linked, so the
						// walk stops at the first one found.
						if (isFound)
							break; // look no further once a previously defined function is found

						// Make the last found function the current function
						currentSubFunction = intermediateFunction;


						// Remove the last level from the group
						if (group.Contains("|"))
						{
							lastIndex = group.LastIndexOf('|');
							group = group.Substring(0, lastIndex).Trim();
						}
					}
				}
			}

			if (isMeasurement)
			{
				// Add the measurement to the lookup
				List<string> outMeasurements = new List<string>();

				// Copy the existing measurements into the list if needed
				if (function.OutMeasurements != null)
					outMeasurements.AddRange(function.OutMeasurements);

				// Names are appended without a duplicate check. AddVarDecs skips names it has
				// already converted, which keeps most repeats out.
				outMeasurements.Add(name);

				// Assign the new output measurements list
				function.OutMeasurements = outMeasurements.ToArray();
			}
			else
			{
				// Add the characteristic to the lookup
				List<string> defCharacteristics = new List<string>();

				// Copy the existing characteristics into the list if needed
				if (function.DefCharacteristics != null)
					defCharacteristics.AddRange(function.DefCharacteristics);

				defCharacteristics.Add(name);

				// Assign the new characteristics list
				function.DefCharacteristics = defCharacteristics.ToArray();
			}
		}

		/// <summary>
		/// Adds the record layout to the A2L object model and reuses existing ones where the dataype and is axis
		/// </summary>
		/// <param name="varDec">The var dec.</param>
		/// <param name="isAxis">if set to <c>true</c> [is axis].</param>
		/// <returns>String name of the record layout</returns>
		string AddRecordLayout(VarDec varDec, bool isAxis)
		{
			// Based on the dataype and intended usage (param or axis), group this kind of RecordLayout into a reusable one
			string compoundName = string.Format("{0}_{1}", varDec.Type, isAxis ? "AXIS" : CharacteristicType.VALUE.ToString());

			// Reuse a record layout if one already exists and return its name
			if (this.recordLayoutLookup.ContainsKey(compoundName))
				return this.recordLayoutLookup[compoundName].Name;

			// Layouts are shared per type and use (value or axis), so the counter-based name is
			// unique only while entries are never removed.
			string name = string.Format("RecordLayout_{0}", this.recordLayoutLookup.Count + 1);

			// Instantiate a new record layout
			RecordLayout recordLayout = new RecordLayout();
			recordLayout.Name = name;

			if (isAxis)
			{
				// Add the axis value
				AxisPtsX adjustableValue = new AxisPtsX();

				// Add the data type
				adjustableValue.DataType = ConvertTypeID(varDec.Type);
				adjustableValue.Addressing = Addrtype.DIRECT;
				adjustableValue.IndexIncr = IndexOrder.INDEX_INCR;
				adjustableValue.Position = 1; // absolute position in the byte stream

				recordLayout.AddAdjustableValue(adjustableValue);
			}
			else
			{
				// Add the adjustable value
				FncValues adjustableValue = new FncValues();

				// Add the data type
				adjustableValue.DataType = ConvertTypeID(varDec.Type);
				adjustableValue.Addressing = Addrtype.DIRECT;
				adjustableValue.IndexMode = IndexMode.ALTERNATE;
				adjustableValue.Position = 1; // absolute position in the byte stream

				recordLayout.AddAdjustableValue(adjustableValue);
			}

			// Add it to the lookups
			this.a2l.Project.Modules[0].Add(recordLayout);
			this.recordLayoutLookup.Add(compoundName, recordLayout);

			return name;
		}

		string AddCompuMethod(VarDec varDec)
		{
			// Get any compu vtab
			string compuVTabName = string.Empty;

			if (varDec.Enum != null && varDec.Enum.Items != null && varDec.Enum.Items.Length > 0)
				compuVTabName = this.AddCompuVtab(varDec.Enum);

			// Use the combinatorial creation for a lookup
			string compoundName = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", varDec.Gain, varDec.Offset, varDec.Exp, varDec.Units, varDec.Format, compuVTabName);

			// Add a compu method if one does not already exist and return its name
			if (this.compuMethodLookup.ContainsKey(compoundName))
				return this.compuMethodLookup[compoundName].Name;
			else
			{
				string name = string.Format("CompuMethod_{0}", this.compuMethodLookup.Count + 1);

				// Instantiate and assign the item
				CompuMethod compuMethod = new CompuMethod();

				// Assign the common elements
				compuMethod.Name = name;
				compuMethod.Unit = varDec.Units;

				// Conver the format delimited by a single period (e.g. 8.2, 4.1, 1.0)
				if (!string.IsNullOrEmpty(varDec.Format))
					compuMethod.Format = this.ConvertFormat(varDec.Format);

				// Fill in the details
				if (compuVTabName != string.Empty)
				{
					compuMethod.ConversionType = ConversionType.TAB_VERB;

					// Assign the details
					compuMethod.CompuTabRef = compuVTabName;

					// Matrix multiplication increases the calculations and querying so skip it for tabs
					if (varDec.Gain != 1 || varDec.Exp != 1)
						compuMethod.Coeffs = new Coeffs(Math.Pow(varDec.Gain, varDec.Exp), varDec.Offset);
				}
				else
				{
					compuMethod.ConversionType = ConversionType.LINEAR;
					// The factor is Gain raised to Exp, e.g. Gain 10 and Exp -2 give 0.01.
					compuMethod.Coeffs = new Coeffs(Math.Pow(varDec.Gain, varDec.Exp), varDec.Offset);
				}

				// Add the conversion to the model
				this.a2l.Project.Modules[0].Add(compuMethod);

				// Add it to the lookup
				this.compuMethodLookup.Add(compoundName, compuMethod);

				return name;
			}
		}


		DataType ConvertTypeID(TypeID source)
		{
			if (source == TypeID.uint8 || source == TypeID.@char)
				return DataType.UBYTE;
			else if (source == TypeID.int16)
				return DataType.SWORD;
			else if (source == TypeID.int32)
				return DataType.SLONG;
			else if (source == TypeID.int8)
				return DataType.SBYTE;
			else if (source == TypeID.uint16)
				return DataType.UWORD;
			else if (source == TypeID.uint32)
				return DataType.ULONG;
			else if (source == TypeID.real32)
				return DataType.FLOAT32_IEEE;
			else if (source == TypeID.real64)
				return DataType.FLOAT64_IEEE;
			else
				return DataType.UBYTE;
		}

		double[] RangeFromTypeID(TypeID source)
		{
			double[] upperLower = null;

			switch (source)
			{
				case TypeID.int8:
					upperLower = new double[] { -128, 127 };
					break;
				// char and uint8 both get 0..255, matching ConvertTypeID, which maps both to
				// DataType.UBYTE.
				case TypeID.@char:
				case TypeID.uint8:
					upperLower = new double[] { 0, 255 };
					break;
				case TypeID.int16:
					upperLower = new double[] { Int16.MinValue, Int16.MaxValue };
					break;
				case TypeID.uint16:
					upperLower = new double[] { 0, UInt16.MaxValue };
					break;
				case TypeID.int32:
					upperLower = new double[] { Int32.MinValue, Int32.MaxValue };
					break;
				default:
					upperLower = new double[] { 0, UInt32.MaxValue };
					break;
			}

			return upperLower;
		}

		/// <summary>
		/// Converts the delimited format 6.2 to the format expression %8.2
		/// </summary>
		/// <param name="source">The source.</param>
		/// <returns></returns>
		string ConvertFormat(string source)
		{
			// "8.0" becomes "%8.0", and an integer-only "4" becomes "%4.0".
			if (source.EndsWith(".0"))
			{
				// Provide the extra formatting characters
				return string.Format("%{0}", source);
			}
			else if (!source.Contains(".") && !source.ToLower().Contains("e"))
			{
				return string.Format("%{0}.0", source);
			}
			else
			{
				// Default ASAP2 format
				string asapFormat = "%8.2";

				// Convert to an integral
				try
				{
					double integral = Convert.ToDouble(source, CultureInfo.InvariantCulture);
					// The digits are taken back out of the parsed number, so a "6.20" format loses
					// its trailing zero and becomes "%8.2" (6+2). Forms with an exponent, or
					// parts[1] missing, throw and fall back to the default.
					string format = string.Format(CultureInfo.InvariantCulture, "{0}", integral);

					string[] parts = format.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

					int delimitedLength = Convert.ToInt32(parts[0]) + Convert.ToInt32(parts[1]);

					// Overwrite the fairly useless default
					asapFormat = string.Format("%{0}.{1}", delimitedLength, parts[1]);
				}
				catch (Exception)
				{
					// Ignore this - not much to do about it
				}

				return asapFormat;
			}
		}

		string GroupWithUniqueFields(string group)
		{
			if (string.IsNullOrEmpty(group))
				throw new ArgumentNullException("group");

			// Blow apart the group delimited by pipes
			string[] parts = group.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

			// Ensure that every item is a valid ASAP2 identifier
			for (int index = 0; index < parts.Length; index++)
				parts[index] = Rules.ASAP2Ident(parts[index]);

			// track the start of the group
			string parentGroup = string.Empty;

			// Ensure that each sub-group is unique from any other
			for (int index = 0; index < parts.Length; index++)
			{
				string part = parts[index];

				// Add a delimiter to the parent only if this is not the top level texst
				if (!string.IsNullOrEmpty(parentGroup))
					parentGroup += " | ";

				// If the part is not contained in the group dictionary
				// NOTE: a group is a direct concatenation but it currently conforms to unique fields
				//		 but may need to have deeper unique checking aplied in the future
				if (!this.groupToFunctionName.ContainsKey(parentGroup + part))
				{
					// If the part has already been used elsewhere
					if (this.functionNameUsage.ContainsKey(part))
					{
						// Add a delimiter and usage count to ensure uniqueness
						this.functionNameUsage[part]++;
						// A part name reused under a different parent gets a usage-count suffix,
						// e.g. "Fuel" under A stays "Fuel", and "Fuel" under B becomes "Fuel_1".
						this.groupToFunctionName.Add(parentGroup + part, string.Format("{0}_{1}", part, this.functionNameUsage[part]));
					}
					else
					{
						// Server as a bookkeeper for actual group to unique function names
						this.functionNameUsage.Add(part, 0);
						this.groupToFunctionName.Add(parentGroup + part, part);
					}
				}

				// Reassemble the group
				parentGroup += this.groupToFunctionName[parentGroup + part];
			}

			// The result joins unique names with " | ", e.g. "Engine|Fuel" becomes "Engine |
			// Fuel", and it is the key AddFunction uses in functionLookup.
			return parentGroup;
		}

		/// <summary>
		/// Adds the enumerated conversion table and returns the name of the item
		/// </summary>
		/// <param name="enumDef">The enumeration.</param>
		/// <returns></returns>
		private string AddCompuVtab(EnumDef enumDef)
		{
			NamedValue[] values = enumDef == null ? null : enumDef.Items;

			if (values == null)
				throw new ArgumentNullException("values");

			// An empty enumeration throws here. AddCompuMethod calls this only when there are
			// items.
			if (values.Length == 0)
				throw new InvalidOperationException("Error: An enumeration variable must have defined values");

			string vtabLookupKey = string.Empty;

			foreach (NamedValue value in values)
				vtabLookupKey += string.Format("{0}{1}_{2}", vtabLookupKey.Length > 0 ? "_" : string.Empty, value.Name, value.Value);

			// If this is a unique table, add it silently, otherwise return the friendly looked up name
			if (this.compuVtabLookup.ContainsKey(vtabLookupKey))
				return this.compuVtabLookup[vtabLookupKey].Name;
			else
			{
				// Name it generically - it will be unique, always
				string name = string.Format("CompuVtab_{0}", this.compuVtabLookup.Count + 1);

				// Instantiate, assign and populate it.
				CompuVtab tab = new CompuVtab();
				tab.Name = name;
				tab.NumberValuePairs = (short)values.Length;

				List<CompuVtabPair> tempList = new List<CompuVtabPair>();

				foreach (NamedValue value in values)
					tempList.Add(new CompuVtabPair(value.Name, value.Value));

				// Add the list
				tab.Values = tempList.ToArray();

				// Append the item to the model and lookup
				this.a2l.Project.Modules[0].Add(tab);
				this.compuVtabLookup.Add(vtabLookupKey, tab);

				// Point to this item
				return name;
			}
		}

		#region Error handling
		void LogError(string message)
		{
			if(this.messages != null)
				this.messages.Add(new Message(MessageCategory.Error, message));
		}
		void LogWarning(string message)
		{
			if(this.messages != null)
				this.messages.Add(new Message(MessageCategory.Warning, message));
		}
		void LogDetail(string message)
		{
			if(this.messages != null)
				this.messages.Add(new Message(MessageCategory.Detail, message));
		}
		#endregion
	}
}
