/*
 * Holds one module: names, the common and parameter blocks, arrays of measurements, conversion
 * methods, characteristics, record layouts, verbal tables, functions and axis points, plus one
 * interface-data object. The arrays start null, and Add appends to one of seven of them by
 * replacing it with a longer copy. Only ModPar is created with the module; every other member
 * stays null until set.
 */
using System.Collections.Generic;


using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class Module

    {

        private string name;



        private string longIdentifier;



        private ModCommon modCommon;



        /// <summary>
        /// Created with the module so ModPar and its calibration offset can be read on a new module
        /// without a null check.
        /// </summary>
        private ModPar modPar = new ModPar();



        private Measurement[] measurements;



        private CompuMethod[] compuMethods;



        private Characteristic[] characteristics;



        private RecordLayout[] recordLayouts;



        private CompuVtab[] compuVtabs;



        private Function[] functions;



        private AxisPts[] axisPts;



        private IF_DATA_ASAP1B_CCP ifDataAsap1bCcp;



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



        public string LongIdentifier
        {
            get
            {
                return longIdentifier;
            }
            set
            {
                longIdentifier = value;
            }
        }



        public ModCommon ModCommon
        {
            get
            {
                return modCommon;
            }
            set
            {
                modCommon = value;
            }
        }



        public ModPar ModPar
        {
            get
            {
                return modPar;
            }
            set
            {
                modPar = value;
            }
        }



        public Measurement[] Measurements
        {
            get
            {
                return measurements;
            }
            set
            {
                measurements = value;
            }
        }



        public CompuMethod[] CompuMethods
        {
            get
            {
                return compuMethods;
            }
            set
            {
                compuMethods = value;
            }
        }



        public Characteristic[] Characteristics
        {
            get
            {
                return characteristics;
            }
            set
            {
                characteristics = value;
            }
        }



        public RecordLayout[] RecordLayouts
        {
            get
            {
                return recordLayouts;
            }
            set
            {
                recordLayouts = value;
            }
        }



        public CompuVtab[] CompuVtabs
        {
            get
            {
                return compuVtabs;
            }
            set
            {
                compuVtabs = value;
            }
        }



        public Function[] Functions
        {
            get
            {
                return functions;
            }
            set
            {
                functions = value;
            }
        }



        public AxisPts[] AxisPts
        {
            get
            {
                return axisPts;
            }
            set
            {
                axisPts = value;
            }
        }



        /// <summary>
        /// A single object, not an array, so Add has no branch for it.
        /// </summary>
        public IF_DATA_ASAP1B_CCP IfDataAsap1bCcp
        {
            get
            {
                return ifDataAsap1bCcp;
            }

            set
            {
                ifDataAsap1bCcp = value;
            }
        }



        /// <summary>
        /// Generic purpose method, add the type of elements accepted into the enclosed collection
        /// </summary>
        /// <typeparam name="T">What type are we adding right now ?</typeparam>
        /// <param name="val">Actual instance</param>

        public void Add<T>( T val )
        {
            // Dispatch is on the type argument T, not the runtime type of val: Add<Measurement>(m)
            // appends, but Add<object>(m) matches no branch and does nothing. A T outside the
            // seven listed types, such as MemorySegment, is ignored without error.
            if ( typeof( T ) == typeof( Measurement ) )
                Measurements = AddInternal<Measurement>( val as Measurement, Measurements );

            else if ( typeof( T ) == typeof( CompuMethod ) )
                CompuMethods = AddInternal<CompuMethod>( val as CompuMethod, CompuMethods );

            else if ( typeof( T ) == typeof( Characteristic ) )
                Characteristics = AddInternal<Characteristic>( val as Characteristic, Characteristics );

            else if ( typeof( T ) == typeof( RecordLayout ) )
                RecordLayouts = AddInternal<RecordLayout>( val as RecordLayout, RecordLayouts );

            else if ( typeof( T ) == typeof( CompuVtab ) )
                CompuVtabs = AddInternal<CompuVtab>( val as CompuVtab, CompuVtabs );

            else if ( typeof( T ) == typeof( Function ) )
                Functions = AddInternal<Function>( val as Function, Functions );

            else if ( typeof( T ) == typeof( AxisPts ) )
                AxisPts = AddInternal<AxisPts>( val as AxisPts, AxisPts );
        }



        /// <summary>
        /// Internal add mechanism, it requires a ref to the array to update and a ref to the
        /// value we want to be added
        /// </summary>
        /// <typeparam name="T">The type we are acting on</typeparam>
        /// <param name="val">The new value</param>
        /// <param name="collection">The array index we update</param>
        /// <returns>The new array that contains the update</returns>
        private T[] AddInternal<T>( T val, T[] collection )
        {
            // Copies the old array into a list, appends val and returns a new array, so each call
            // costs time in proportion to the current length and adding n items one by one copies
            // about n²/2 elements. Null values and duplicates are appended as they are, and a null
            // or empty collection yields a one-element array.
            List<T> newCollection = new List<T>();

            if ( collection != null && collection.Length > 0 )
            {
                // Guarded by the null check, since AddRange throws ArgumentNullException for a
                // null array.
                newCollection.AddRange( collection );
            }
            newCollection.Add( val );

            // The property is reassigned with this new array; code holding the old array keeps
            // seeing the old contents.
            return newCollection.ToArray();
        }

    }
}
