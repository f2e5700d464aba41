/*
 * Builds ASAP2 identifiers for bitfield bits and enum-array elements. VirtualCalSpaceUpdate builds
 * names with these same methods to look objects up by exact string.
 */
using System;
using LorlaVex.TDB.DataModel;
using System.Text.RegularExpressions;

namespace LorlaVex.ASAP2
{
    public static class Rules
    {        
        public static string BitfieldBitName(string dataStoreName, string bitName)
        {
            return dataStoreName + "." + bitName;
        }

        public static string EnumArrayElementName(VarDec source, int instance, int field)
        {
            // instance indexes the row header's enum items and field indexes the column header's.
            // VarDec Tbl with row item "Gear 1" and column item "Max" gives Tbl.Gear_1.Max.
            return source.Name + "." + ASAP2Ident(source.RowHeader.EnumDef.Items[instance].Name) +
                "." + ASAP2Ident(source.ColHeader.EnumDef.Items[field].Name);
        }

        public static string ASAP2Ident(string source)
        {
            // Substitute any occurances of non-alpha numerics except "_", ".", "[" and "]" with "_"
            string id = Regex.Replace(source.Trim(), @"[^\w\.\[\]]", "_");

            // Identifiers must begin with a letter
            if (Char.IsDigit(id[0]))
            {
                // For example, "2nd gear" becomes "_2nd_gear".
                id = '_' + id;
            }

            return id;
        }
    }
}
