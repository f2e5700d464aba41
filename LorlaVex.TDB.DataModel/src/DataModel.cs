/*
 * Defines the XML-mapped records for a file of variable declarations. VarDec holds one
 * declaration's name, location, scaling, limits, class and class-specific shape. It nests EnumDef,
 * NamedValue, ColumnEnum, HeaderEnum and Bit for enumerations, headers and bit flags.
 * XmlSerializer fills these through their public properties and parameterless constructors, so the
 * element and attribute names on each property are the names read from a file. Address and Mask
 * are held as numbers but travel as text through FormattedAddress and FormattedMask, and any child
 * element or attribute with no matching property is kept in UnknownElements or UnknownAttributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace LorlaVex.TDB.DataModel
{
	/// <summary>
	/// One name and short value pair, stored as the name and value attributes of an item element
	/// inside an enumeration.
	/// </summary>
	public class NamedValue
	{
		[XmlAttribute("name")]
		public string Name { get { return name; } set { name = value; } }
		private string name;

		[XmlAttribute("value")]
		public short Value { get { return value; } set { this.value = value; } }
		private short value;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to build instances while reading;
		/// the fields stay null and 0 until attributes are applied.
		/// </summary>
		public NamedValue() { }
		public NamedValue(string name, short value)
		{
			// A null or empty name both raise ArgumentNullException; the parameterless path skips
			// this check, so deserialized items can still lack a name.
			if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException("name"); }
			this.name = name;
			this.value = value;
		}
	}

	/// <summary>
	/// Ordered name and value pairs, each written as a repeated item element directly under the
	/// owning enum element, with no wrapper.
	/// </summary>
	public class EnumDef
	{
		[XmlElement("item")]
		public NamedValue[] Items { get { return items; } set { items = value; } }
		/// <summary>
		/// Starts as an array of length 0 rather than null.
		/// </summary>
		private NamedValue[] items = new NamedValue[0];

		public EnumDef() {}
		/// <summary>
		/// Builds a new array and a new NamedValue for each entry, so changing Value on an item of
		/// the copy leaves src unchanged.
		/// </summary>
		public EnumDef(EnumDef src)
		{
			items = new NamedValue[src.items.Length];
			for (var i = 0; i < src.items.Length; ++i)
			{
				items[i] = new NamedValue(src.items[i].Name, src.items[i].Value);
			}
		}
	}

	/// <summary>
	/// Ties an enumeration to one column: column becomes an attribute and the EnumDef a nested enum
	/// element.
	/// </summary>
	public class ColumnEnum
	{
		[XmlAttribute("column")]
		public int Column { get { return column; } set { column = value; } }
		private int column;

		[XmlElement("enum")]
		public EnumDef EnumDef { get { return enumDef; } set { enumDef = value; } }
		private EnumDef enumDef;
	}

	/// <summary>
	/// Wraps a single EnumDef under an enum element; VarDec uses it for both col_header and
	/// row_header.
	/// </summary>
	public class HeaderEnum
	{
		[XmlElement("enum")]
		public EnumDef EnumDef { get { return enumDef; } set { enumDef = value; } }
		private EnumDef enumDef;
	}

	/// <summary>
	/// One named flag inside a bitfield declaration; every field is a child element, and BitNumber
	/// is a byte, so bit values 0 to 255 parse.
	/// </summary>
	public class Bit
	{
		[XmlElement("name")]
		public string Name { get { return name; } set { name = value; } }
		private string name;

		[XmlElement("group")]
		public string Group { get { return group; } set { group = value; } }
		private string group;

		[XmlElement("help")]
		public string Help { get { return help; } set { help = value; } }
		private string help;

		[XmlElement("bit")]
		public byte BitNumber { get { return bitNumber; } set { bitNumber = value; } }
		private byte bitNumber;

		[XmlElement("true_text")]
		public string TrueText { get { return trueText; } set { trueText = value; } }
		private string trueText;

		[XmlElement("false_text")]
		public string FalseText { get { return falseText; } set { falseText = value; } }
		private string falseText;
	}

	public enum ClassID
	{
		NO_CLASS,
		var,
		VAROFST,
		bitfield,
		FBITVAR,
		BIT,
		prelookup,
		interpolation_2d,
		interpolation_1d,
		array,
		@enum,
		text,
		ENUMDEC,
		enumarr,
		RECDEC,
		record,
		recarr,
		ALIAS,
	}

	public enum TypeID
	{
		NO_TYPE,
		uint8,
		uint16,
		UINT3,			/* not a typo */
		uint32,
		int8,
		int16,
		SINT3,			/* not a typo */
		int32,
		real32,
		real64,
		@char,
	}

	public enum UpdateID
	{
		NO_UPDATE,
		BACKGND,
		ANGLE,
		ONEMS,
		HUNDREDMS,
		SECOND,
		MINUTE,
		ONCE,
		REMOTE,
	}

	/// <summary>
	/// One variable declaration; when a mapped element is absent from the file, the field keeps the
	/// default set here.
	/// </summary>
	public class VarDec
	{
		[XmlElement("access")]
		public string Access { get { return access; } set { access = value; } }
		private string access;

		[XmlIgnore]											/* this is a property that isn't output, FormattedAddress is */
		public uint Address { get { return address; } set { address = value; } }
		private uint address = 0;

		[XmlElement("address")]								/* this should be accessed only within Save() here */
		public string FormattedAddress
		{
			// Always eight upper-case hex digits after 0x: Address 4096 gives 0x00001000.
			get { return string.Format("0x{0:X8}", Address); }
			set
			{
				// A 0x or 0X prefix picks base 16, so 0x1F sets 31; other text is read as decimal,
				// so 4096 sets 4096. Text Convert cannot parse, or beyond the uint range, is
				// caught and leaves Address at its previous value.
				try
				{
					if (value.ToLower().StartsWith("0x"))
					{
						Address = Convert.ToUInt32(value, 16);
					}
					else
					{
						Address = Convert.ToUInt32(value);
					}
				}
				catch(Exception) {}
			}
		}

		/// <summary>
		/// Unlike the other arrays, bits sit under one bits wrapper element, with each Bit written
		/// as an item element.
		/// </summary>
		[XmlArrayAttribute("bits")]
		[XmlArrayItem("item", typeof(Bit))]
		public Bit[] Bits { get { return bits; } set { bits = value; } }
		private Bit[] bits;

		[XmlElement("byte_len")]
		public ushort ByteLen { get { return byte_len; } set { byte_len = value; } }
		private ushort byte_len = 0;

		[XmlElement("class")]
		public ClassID Class { get { return @class; } set { @class = value; } }
		private ClassID @class = ClassID.NO_CLASS;

		[XmlElement("col_enum")]
		public ColumnEnum[] ColEnum { get { return col_enum; } set { col_enum = value; } }
		private ColumnEnum[] col_enum = new ColumnEnum[0];

		[XmlElement("col_header")]
		public HeaderEnum ColHeader { get { return col_header; } set { col_header = value; } }
		private HeaderEnum col_header;

		[XmlElement("col_len")]
		public ushort ColLen { get { return col_len; } set { col_len = value; } }
		private ushort col_len = 0;

		[XmlElement("col_prelookup")]
		public string ColPrelookup { get { return col_prelookup; } set { col_prelookup = value; } }
		private string col_prelookup;

		[XmlElement("enum")]
		public EnumDef Enum { get { return @enum; } set { @enum = value; } }
		private EnumDef @enum;

		/// <summary>
		/// Exp, Gain and Offset default to 1, 1 and 0, and Format to 4.2, so a file without these
		/// elements still gets these values.
		/// </summary>
		[XmlElement("exp")]
		public float Exp { get { return exp; } set { exp = value; } }
		private float exp = 1.0f;

		[XmlElement("format")]
		public string Format { get { return format; } set { format = value; } }
		private string format = "4.2";

		[XmlElement("gain")]
		public double Gain { get { return gain; } set { gain = value; } }
		private double gain = 1.0;

		[XmlElement("group")]
		public string Group { get { return group; } set { group = value; } }
		private string group;

		[XmlElement("help")]
		public string Help { get { return help; } set { help = value; } }
		private string help;

		[XmlElement("index")]
		public string Index { get { return index; } set { index = value; } }
		private string index;

		[XmlElement("input")]
		public string Input { get { return input; } set { input = value; } }
		private string input;

		[XmlElement("item")]
		public int Item { get { return item; } set { item = value; } }
		private int item;

		[XmlElement("max")]
		public double Max { get { return max; } set { max = value; } }
		private double max = 0.0;

		[XmlIgnore]											/* this is a property that isn't output, FormattedMask is */
		public uint Mask { get { return mask; } set { mask = value; } }
		private uint mask = 0;

		[XmlElement("mask")]								/* this should be accessed only within serialization here */
		public string FormattedMask
		{
			// Same layout as FormattedAddress: Mask 255 gives 0x000000FF; the setter accepts the
			// same hex or decimal forms and ignores unparsable text.
			get { return string.Format("0x{0:X8}", Mask); }
			set
			{
				try
				{
					if (value.ToLower().StartsWith("0x"))
					{
						Mask = Convert.ToUInt32(value, 16);
					}
					else
					{
						Mask = Convert.ToUInt32(value);
					}
				}
				catch (Exception) {}
			}
		}

		[XmlElement("min")]
		public double Min { get { return min; } set { min = value; } }
		private double min = 0.0;

		[XmlElement("name")]
		public string Name { get { return name; } set { name = value; } }
		private string name;

		[XmlElement("offset")]
		public double Offset { get { return offset; } set { offset = value; } }
		private double offset =0.0;

		/// <summary>
		/// Stored under the element name len, not the property name.
		/// </summary>
		[XmlElement("len")]
		public ushort OrdArrayLen { get { return ordArrayLen; } set { ordArrayLen = value; } }
		private ushort ordArrayLen = 0;

		[XmlElement("output")]
		public string Output { get { return output; } set { output = value; } }
		private string output;

		[XmlElement("prelookup")]
		public string Prelookup { get { return prelookup; } set { prelookup = value; } }
		private string prelookup;

		[XmlElement("row_header")]
		public HeaderEnum RowHeader { get { return row_header; } set { row_header = value; } }
		private HeaderEnum row_header;

		[XmlElement("row_len")]
		public ushort RowLen { get { return row_len; } set { row_len = value; } }
		private ushort row_len = 0;

		[XmlElement("row_prelookup")]
		public string RowPrelookup { get { return row_prelookup; } set { row_prelookup = value; } }
		private string row_prelookup;

		[XmlElement("table")]
		public int Table { get { return table; } set { table = value; } }
		private int table;

		[XmlElement("text_len")]
		public ushort TextLen { get { return text_len; } set { text_len = value; } }
		private ushort text_len = 0;

		[XmlElement("type")]
		public TypeID Type { get { return type; } set { type = value; } }
		private TypeID type = TypeID.NO_TYPE;

		[XmlElement("units")]
		public string Units { get { return units; } set { units = value; } }
		private string units;

		[XmlElement("update")]
		public UpdateID Update { get { return update; } set { update = value; } }
		private UpdateID update = UpdateID.NO_UPDATE;

		/// <summary>
		/// Catches attributes of the VarDec element that no property maps, so Save can write them
		/// back.
		/// </summary>
		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] UnknownAttributes { get; set; }

		/// <summary>
		/// Catches child elements no property maps, each kept as an XmlElement with its whole
		/// subtree.
		/// </summary>
		[XmlAnyElement]
		public XmlElement[] UnknownElements { get; set; }

		/// <summary>
		/// MemberwiseClone copies fields only: arrays and nested objects such as Bits, ColEnum,
		/// Enum and the headers stay shared, so editing an item through the clone also edits the
		/// source.
		/// </summary>
		public VarDec Clone()
		{
			return (VarDec)this.MemberwiseClone();
		}
	}
}
