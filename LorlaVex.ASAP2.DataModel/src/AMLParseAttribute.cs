/*
 * Marks a property for AML parsing, either by a named block keyword or by a positional index;
 * Order stays -1 unless a position is given.
 */
using System;

namespace LorlaVex.ASAP2.DataModel
{
    public class AMLParseAttribute : System.Attribute
    {
        public string BlockName { get; set; }
        public int Order { get; set; } = -1;
        public AMLParseAttribute() { }
        public AMLParseAttribute(string name) { this.BlockName = name; }
        public AMLParseAttribute(int order) { this.Order = order; }
    }
}
