/*
 * Holds six double coefficients A to F; the two-argument constructor fills them from a gain and an
 * offset.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class Coeffs

    {

        private double a;



        private double b;



        private double c;



        private double d;



        private double e;



        private double f;



        public double A

        {

            get

            {

                return a;

            }

            set

            {

                a = value;

            }

        }



        public double B

        {

            get

            {

                return b;

            }

            set

            {

                b = value;

            }

        }



        public double C

        {

            get

            {

                return c;

            }

            set

            {

                c = value;
            }

        }



        public double D

        {

            get

            {

                return d;
            }

            set
            {
                d = value;
            }
        }



        public double E
        {
            get
            {
                return e;
            }
            set
            {
                e = value;
            }
        }



        public double F
        {
            get
            { return f; }
            set
            {
                f = value;
            }
        }



        public Coeffs()
        {
        }
        /// <summary>
        /// Sets A, D and E to 0, B to 1, C to the negated offset and F to the gain, so read as
        /// (A·x²+B·x+C)/(D·x²+E·x+F) the result is (x − offset)/gain. For gain 2 and offset 5, C is
        /// -5 and F is 2. An offset of 0 gives 0 rather than the -0.0 that plain negation of a
        /// double would produce.
        /// </summary>
        public Coeffs( double gain, double offset )
        {
            A = 0;
            B = 1;
            C = ( offset == 0 ) ? 0 : -offset;
            D = 0;
            E = 0;
            F = gain;
        }
    }
}
