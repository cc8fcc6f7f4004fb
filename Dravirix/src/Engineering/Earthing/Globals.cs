/*
 * Numeric constants shared by the earthing calculations, held as static readonly fields on an
 * internal class, so only this assembly can read them. Xi and W are parallel arrays with 16
 * entries each, both starting at zero, and entry i of W is the weight paired with entry i of Xi,
 * so the two must be edited together and kept the same length. Readonly protects only the array
 * references, so any code in the assembly could still overwrite elements and change every later
 * calculation.
 */
namespace Dravirix.Engineering.Earthing
{
    /// <summary>
    /// A collection of global values used throughout the code.
    /// </summary>
    internal static class Globals
    {
        /// <summary>
        /// Value added to the ground potential rise calculations to account for dielectric breakdown of the earth near the ground surface.
        /// </summary>
        public static readonly double Tolerance = 0.0000001;

        /// <summary>
        /// Permiability of fre space, as defined by the AS2067.
        /// </summary>
        public static readonly double Mew = 1.256637061E-6;

        /// <summary>
        /// A very large value.
        /// </summary>
        public static readonly double Infinity = 1E+9;

        /// <summary>
        /// The maximum power of an element to be included in the assessment of potential.
        /// A smaller number here is more conservative but leads to longer calculation times and
        /// visualisation being skewed by large numbers.
        /// </summary>
        public static readonly double BigInteger = 9E+6;

        /// <summary>
        /// Values of the exponent (x) used to determine the Xiao coefficient, in ascending order.
        /// </summary>
        public static readonly double[] Xi = new double[] { 0,0.093307812, 0.4926917403, 1.215595412, 2.2699495262, 3.6676227217, 5.4253366274, 7.5659162266, 10.120228568, 13.1302824821, 16.6544077083, 20.7764788994, 25.6238942267, 31.4075191697, 38.5306833064, 48.0260855726 };

        /// <summary>
        /// Values of the Weight (W(x)) associated with all Xi used to determine the Xiao coefficient, in ascending order.
        /// </summary>
        public static readonly double[] W = new double[] { 0,0.21823488594, 0.342210177923, 0.263027577942, 0.126425818106, 0.040206864921, 0.00856387780361, 0.00121243614721, 0.000111674392344, 6.45992676202E-06, 2.2263169071E-07, 4.22743038498e-09, 3.92189726704E-11, 1.45651526407E-13, 1.48302705111E-16, 1.60059490621E-20 };

        /// <summary>
        /// A smaller number has a higher precision. 0.5mm precision appears to be the best balance between accuracy and computational complexity.
        /// Changes to this number will affect the number of points within each part element. A smaller number here will affect the check for mutual touching conductors whereby conductor showing geometrical parralism can never touch, regardless of length.
        /// </summary>
        public static readonly double SegmentTolerance = 0.0005; // 0.5mm

        /// <summary>
        /// The short admittance is kept as two separate doubles, real and imaginary parts, so code
        /// using it assembles the complex value itself.
        /// </summary>
        public static readonly double SHORTADMITReal = 130E+3;
        public static readonly double SHORTADMITImag = 30E+3;
    }
}
