/*
 * Reads and writes a whole declaration file whose root element is VarDecs. Load leaves all parsing
 * to XmlSerializer and the mapping attributes, while Save writes the document by hand so each
 * VarDec gets a fixed element order and only the elements its ClassID calls for. Per VarDec, Save
 * writes unknown attributes, the common fields, numeric fields for numeric classes, the class,
 * class-specific fields, then unknown elements. Scalars go through SaveVardecProperty, which finds
 * the property and its element name by reflection; nested objects and arrays go through
 * SaveVardecArrayProperty, which uses cached XmlSerializer instances.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace LorlaVex.TDB.DataModel
{
	/// <summary>
	/// The root name VarDecs matches the element Save writes by hand, so a saved file can be read
	/// back by Load.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("VarDecs")]
	public class MotoTuneDll
	{
		[XmlElement("DLLName")]
		public string DllName { get; set; }

		[XmlElement("VarDec")]
		public VarDec[] VarDecs { get { return varDecs; } set { varDecs = value; } }
		private VarDec[] varDecs = new VarDec[0];

		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] UnknownAttributes { get; set; }

		[XmlAnyElement]
		public XmlElement[] UnknownElements { get; set; }

		public MotoTuneDll() { }

		public MotoTuneDll(VarDec[] vardecs)
		{
			varDecs = vardecs;
		}

		/// <summary>
		/// Known child elements fill properties in any order and the rest land in the Unknown
		/// collections; the reader is closed when the using block ends, also after a parse error.
		/// </summary>
		static public MotoTuneDll Load(string filename)
		{
			using (System.IO.TextReader reader = new System.IO.StreamReader(filename))
			{
				System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer(typeof(MotoTuneDll));
				return deserializer.Deserialize(reader) as MotoTuneDll;
			}
		}

		public void Save(string filename)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = System.Text.Encoding.ASCII;
			settings.Indent = true;
			using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(filename, settings))
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("VarDecs");

				// XmlWriter rejects attributes once child content has started, so unknown root
				// attributes must go out right after the start tag.
				if (UnknownAttributes != null)
				{
					foreach (XmlAttribute a in UnknownAttributes)
					{
						writer.WriteAttributeString(a.Name, a.Value);
					}
				}

				// DLLName is left out when null or empty.
				if (!string.IsNullOrEmpty(DllName))
				{
					writer.WriteElementString("DLLName", DllName);
				}
				if (VarDecs != null)
				{
					foreach (VarDec v in VarDecs)
					{
						writer.WriteStartElement("VarDec");

						// Same rule as for the root: attributes go out before any child element of
						// this VarDec.
						if (v.UnknownAttributes != null)
						{
							foreach (XmlAttribute a in v.UnknownAttributes)
							{
								writer.WriteAttributeString(a.Name, a.Value);
							}
						}

						SaveVardecCommon(v, writer);
						SaveNumericVardec(v, writer);

						// Class follows the common and numeric fields, so for numeric classes it
						// comes after format and mask.
						SaveVardecProperty(v, writer, "Class");

						/* class specific items */
						switch (v.Class)
						{
							// Only the classes listed here get extra fields; any other class, such
							// as var or ALIAS, ends at the class element. For bitfield, Type is
							// written here because bitfield is not in SaveNumericVardec's list.
							case ClassID.enumarr:
								SaveVardecProperty(v, writer, "ColLen");
								SaveVardecProperty(v, writer, "RowLen");
								SaveVardecArrayProperty(v, writer, "ColHeader");
								SaveVardecArrayProperty(v, writer, "RowHeader");
								SaveVardecArrayProperty(v, writer, "ColEnum");
							break;

							case ClassID.array:
								SaveVardecProperty(v, writer, "RowLen");
								SaveVardecProperty(v, writer, "ColLen");
							break;

							case ClassID.prelookup:
								SaveVardecProperty(v, writer, "OrdArrayLen");
								SaveVardecProperty(v, writer, "Input");
								SaveVardecProperty(v, writer, "Index");
							break;

							case ClassID.interpolation_1d:
								SaveVardecProperty(v, writer, "Prelookup");
								SaveVardecProperty(v, writer, "Output");
								SaveVardecProperty(v, writer, "ColLen");
								SaveVardecProperty(v, writer, "RowLen");
							break;

							case ClassID.interpolation_2d:
								SaveVardecProperty(v, writer, "RowPrelookup");
								SaveVardecProperty(v, writer, "ColPrelookup");
								SaveVardecProperty(v, writer, "Output");
								SaveVardecProperty(v, writer, "RowLen");
								SaveVardecProperty(v, writer, "ColLen");
							break;

							case ClassID.text:
								SaveVardecProperty(v, writer, "TextLen");
							break;

							case ClassID.bitfield:
								SaveVardecProperty(v, writer, "Type");
								SaveVardecArrayProperty(v, writer, "Bits");
							break;

							case ClassID.@enum:
								SaveVardecArrayProperty(v, writer, "Enum");
							break;

							case ClassID.record:
							case ClassID.recarr:
								SaveVardecProperty(v, writer, "ByteLen");
							break;
						}

						/* extra unknown stuff we need to output as well */
						if (v.UnknownElements != null)
						{
							// Unknown elements are appended after all known ones, so their
							// position among the known elements of the loaded file is not kept.
							foreach (XmlElement e in v.UnknownElements)
							{
								e.WriteTo(writer);
							}
						}

						writer.WriteEndElement(); // vardec
					}
				}
				// Root-level unknown elements likewise follow every VarDec.
				if (UnknownElements != null)
				{
					foreach (XmlElement e in UnknownElements)
					{
						e.WriteTo(writer);
					}
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}

		/* figure out which vardecs should get these serialized */
		private static void SaveNumericVardec(VarDec source, XmlWriter writer)
		{
			// Writes type, limits and scaling only for classes in the list below;
			// SaveVardecProperty skips only null or empty text, so values such as Min 0 are still
			// written.
			var numeric = new string[]
			{
				"Type",
				"Min",
				"Max",
				"Exp",
				"Gain",
				"Offset",
				"Format",
			};
			var types = new ClassID[]
			{
				ClassID.var,
				ClassID.enumarr,
				ClassID.@enum,
				ClassID.array,
				ClassID.interpolation_1d,
				ClassID.interpolation_2d,
				ClassID.prelookup,
			};
			if (Array.IndexOf<ClassID>(types, source.Class) != -1)
			{
				foreach (var prop in numeric)
				{
					SaveVardecProperty(source, writer, prop);
				}
				// A zero mask writes no element, which reads back as the field's default 0.
				if (source.Mask != 0)
				{
					SaveVardecProperty(source, writer, "FormattedMask");
				}
			}
		}

		private static void SaveVardecCommon(VarDec source, XmlWriter writer)
		{
			/* output common stuff that all vardecs appear to have */
			var common = new string[]
			{
			    "Name",
			    "Group",
			    "Help",
			    "Units",
				"Table",
				"Item",
				"Access",
				"Update",
				"FormattedAddress",
			};
			// These nine go out for every VarDec in this order; Table, Item and Update always
			// produce text, while null strings such as Help are dropped.
			foreach (var prop in common)
			{
				SaveVardecProperty(source, writer, prop);
			}
		}

		/* a serializer made with its own root builds a new assembly each time, so each one is kept */
		private static readonly ConcurrentDictionary<string, XmlSerializer> serializers = new ConcurrentDictionary<string, XmlSerializer>();

		private static XmlSerializer SerializerFor(Type type, string rootName)
		{
			// The key joins full type name and root, e.g. Bit with root item gives
			// LorlaVex.TDB.DataModel.Bit item, so one type under two roots gets two serializers.
			return serializers.GetOrAdd(type.FullName + " " + rootName, key => new XmlSerializer(type, new XmlRootAttribute(rootName)));
		}

		/* serialize a single property named <propertyName> from <source>, if not null */
		private static void SaveVardecArrayProperty(VarDec source, XmlWriter writer, string propertyName)
		{
			// An empty prefix mapped to the empty namespace keeps the serializer from adding xsi
			// and xsd declarations to each fragment.
			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			namespaces.Add("", "");

			var source_type = source.GetType();
			var prop_info = source_type.GetProperty(propertyName);
			var attributes = prop_info.GetCustomAttributes(typeof(System.Xml.Serialization.XmlElementAttribute), true);
			// Three shapes: XmlArray without XmlElement writes a wrapper holding one item element
			// per entry (Bits as bits/item); an array with XmlElement repeats that element per
			// entry (ColEnum); anything else is one element (Enum, ColHeader, RowHeader).
			if ((attributes == null) || (attributes.Length == 0))
			{
				attributes = prop_info.GetCustomAttributes(typeof(System.Xml.Serialization.XmlArrayAttribute), true);
				if (attributes != null)
				{
					writer.WriteStartElement(((System.Xml.Serialization.XmlArrayAttribute)attributes[0]).ElementName);
					attributes = prop_info.GetCustomAttributes(typeof(System.Xml.Serialization.XmlArrayItemAttribute), true);
					if (attributes != null)
					{
						// A null array still leaves the empty wrapper element in the output.
						var values = (object[])prop_info.GetGetMethod().Invoke(source, null);

						var serializer = SerializerFor(prop_info.PropertyType.GetElementType(), ((System.Xml.Serialization.XmlArrayItemAttribute)attributes[0]).ElementName);
						if (values != null)
						{
							foreach(var item in values)
							{
								serializer.Serialize(writer, item, namespaces);
							}
						}
					}
					writer.WriteEndElement();
				}
			}
			else if (prop_info.PropertyType.IsArray)
			{
				// An array under XmlElement repeats that element once per item, as Load reads it.
				var values = (object[])prop_info.GetGetMethod().Invoke(source, null);
				var serializer = SerializerFor(prop_info.PropertyType.GetElementType(), ((System.Xml.Serialization.XmlElementAttribute)attributes[0]).ElementName);
				if (values != null)
				{
					foreach (var item in values)
					{
						serializer.Serialize(writer, item, namespaces);
					}
				}
			}
			else
			{
				// The root name is the property's element name, so the EnumDef in Enum comes out
				// as an enum element.
				var serializer = SerializerFor(prop_info.PropertyType, ((System.Xml.Serialization.XmlElementAttribute)attributes[0]).ElementName);
				serializer.Serialize(writer, prop_info.GetGetMethod().Invoke(source, null), namespaces);
			}
		}

		/* serialize a single property named <propertyName> from <source>, if not null */
		private static void SaveVardecProperty(VarDec source, XmlWriter writer, string propertyName)
		{
			var source_type = source.GetType();
			var prop_info = source_type.GetProperty(propertyName);
			var value = prop_info.GetGetMethod().Invoke(source, null);
			// The invariant culture gives a dot decimal separator, and enums give member names:
			// Gain 1.5 gives 1.5, Class bitfield gives bitfield.
			string value_s = (value == null) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
			if (!string.IsNullOrEmpty(value_s))
			{
				var attributes = prop_info.GetCustomAttributes(typeof(System.Xml.Serialization.XmlElementAttribute), true);
				// Every property named by the callers in this class carries XmlElement, so
				// FormattedMask goes out as mask.
				writer.WriteElementString(((System.Xml.Serialization.XmlElementAttribute)attributes[0]).ElementName, value_s);
			}
		}

		/// <summary>
		/// Loads one fixed file, saves it beside itself with .out appended to the name, and returns
		/// the loaded object.
		/// </summary>
		static public MotoTuneDll test()
		{
			string testxml = @"C:\work\MotoHawk\motohawk_dumpdll\Debug\MicroMax_001.xml";

			MotoTuneDll t = Load(testxml);
			t.Save(testxml + ".out");
			return t;
		}
	}
}
