/*
 * Holds a named record layout as an ordered array of AxisPtsX and FncValues entries, each written
 * as an element named after its own type.
 */
using System;

using System.Collections.Generic;


using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class RecordLayout

    {

        private string name;



        private AdjustableValueBase[] values;



        public string Name

        {

            get

            {

                return name;

            }

            set

            {

                name = value;

            }

        }



        /// <summary>
        /// Only these two subclasses have element names; any other AdjustableValueBase in the
        /// array, the base type included, cannot be written and XmlSerializer throws.
        /// </summary>
        [XmlElement( Type = typeof( AxisPtsX ), ElementName = "AxisPtsX" )]

        [XmlElement( Type = typeof( FncValues ), ElementName = "FncValues" )]

        public AdjustableValueBase[] Values

        {

            get

            {

                return values;

            }

            set

            {

                values = value;

            }

        }



        /// <summary>
        /// Appends an adjustable value to the layout
        /// </summary>
        /// <param name="val">The value to append</param>
        public void AddAdjustableValue( AdjustableValueBase val )
        {
            // Unlike Module.Add, a null entry is refused here with ArgumentNullException.
            if ( val == null )
            {
                throw new ArgumentNullException( "val" );
            }

            List<AdjustableValueBase> newValues = new List<AdjustableValueBase>();

            if ( Values != null && Values.Length > 0 )
            {
                newValues.AddRange( Values );
            }
            newValues.Add( val );

            // Each call builds a new array one longer than before, keeping earlier entries in
            // order.
            Values = newValues.ToArray();
        }

    }

}
