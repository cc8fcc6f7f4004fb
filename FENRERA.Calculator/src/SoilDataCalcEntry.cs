using FENRERA.Entities;

namespace FENRERA.Calculator
{
    /// <summary>
    /// Plain holder for one set of soil inputs. Nothing here checks units or ranges, so they are
    /// whatever the caller sets.
    /// </summary>
    public class SoilDataCalcEntry
    {
        /// <summary>
        /// This is base depth
        /// </summary>
        public double arg1_BaseDepth { set; get; }

        /// <summary>
        /// This is cohesion
        /// </summary>
        public double arg2_Cohesion { set; get; }

        /// <summary>
        /// This is angle of friction
        /// </summary>
        public double arg3_FrictionAngle { set; get; }

        /// <summary>
        /// This is density
        /// </summary>
        public double arg4_Density { set; get; }

        /// <summary>
        /// This is 50% compression value of the clay
        /// </summary>
        public double arg5_Eps50 { set; get; }

        public SoilType2_Enum arg6_SoilType { set; get; }

        public double arg7_InitialStiffness { get; set; }
    }
}
