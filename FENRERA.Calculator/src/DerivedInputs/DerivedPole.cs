using FENRERA.DataContexts;
using FENRERA.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace FENRERA.Calculator.DerivedInputs
{
    /// <summary>
    /// This class derives values that are to be used in the calcs (i.e. diam of pole, Min Bore Diameter)
    /// </summary>
    public class DerivedPole
    {
        /// <summary>
        /// To DB
        /// </summary>
        private FENRERA_DB myDb;

        //Start : Timber Constants
        /// <summary>
        /// Class S1 and S2 from the Timber Design for Bridges book, edited to be in kPa, not MPa.
        /// </summary>
        private const double TIMBER_CONSTANT_S1 = 21500;

        private const double TIMBER_CONSTANT_S2 = 18500;

        //End: Timber Constants

        private const double POLE_MAX_DEPTH_DELTA = 2.0;

        private const double FIBREGLASS_CONSTANT = 7720.23526185108;

        private bool myUseLargPoleIncrement;

        /// <summary>
        /// A GeotechReductionFactor of 1.0 means no reduction until set.
        /// </summary>
        public DerivedPole(Pole pole, FENRERA_DB db, bool useLargePoleIncrement)
        {
            this.RequestedPole = pole;
            this.myDb = db;
            myUseLargPoleIncrement = useLargePoleIncrement;
            this.GeotechReductionFactor = 1.0;
        }

        /// <summary>
        /// This is the User requested Pole Object.
        /// </summary>
        public Pole RequestedPole { get; set; }

        /// <summary>
        /// This is the minimum size auger required for installation
        /// </summary>
        [Display(Name = "Min Bore Diameter")]
        public int MinimumBoreDiameter { get; set; }
        
        public double InitialNominalDepth { get; set; }

        /// <summary>
        /// This is the calc value for the groundline.
        /// </summary>
        public double ElGroundline { get; set; }

        /// <summary>
        /// This is the calc value of the butt.
        /// </summary>
        public double ElButt { get; set; }

        /// <summary>
        /// This is value EL toughness of section beyond cracking on groundline
        /// </summary>
        public double ElGroundlineUncracked { get; set; }

        /// <summary>
        /// This is the value of the EL Toughness of section beyond cracking on butt
        /// </summary>
        public double ElButtUncracked { get; set; }

        /// <summary>
        /// This is the minimum depth based on the manufacturer's load chart
        /// </summary>
        public double MinimumEmbedmentDepth { get; set; }

        /// <summary>
        /// This is the Maximum depth base on the length of the pole
        /// </summary>
        public double MaximumEmbedmentDepth { get; set; }

        /// <summary>
        /// This is the required embedment depth (starts equal to minimum embedment depth)
        /// </summary>
        public double RequiredEmbedmentDepth { get; set; }

        /// <summary>
        /// Pole length minus RequiredEmbedmentDepth. The setter discards values, and a zero Length
        /// queries the database on every get.
        /// </summary>
        public double GroundLineToPoleTop {
            get
            {
                double length = this.GetPoleLength();
                return length - this.RequiredEmbedmentDepth;
            }
            set { }
        }

        /// <summary>
        /// This is the Geotechnical reduction factor based on alternative method.         
        /// </summary>
        public double GeotechReductionFactor { get; set; }
        
        /// <summary>
        /// Minimum, Required and InitialNominalDepth take the start depth if one is given, else 0.1
        /// × length + 0.6. MaximumEmbedmentDepth always comes from the length-based depth plus 2.0,
        /// so a given start depth can exceed it. Call this before DetermineDerivedValuesInitial.
        /// </summary>
        public void AssignInitialValues(double? startEmbedmentDepth)
        {
            //Determine the min embedment depth based on the length of the pole.  Depth = Length*0.1 + 0.6
            //This is a circuitous way of finding the DEPTH based on the length
            var poleLength = this.GetPoleLength();
            double lengthBasedEmbedmentDepth = 0;

            if (myUseLargPoleIncrement)
            {
                // Math.Round defaults to round-half-to-even, and the extra 0.01 lifts midpoints
                // upward. Length 12.5 gives 1.86, which rounds to 1.9, where 1.85 may give 1.8.
                lengthBasedEmbedmentDepth = Math.Round((poleLength * 0.1) + 0.61, 1);
            }
            else
            {
                lengthBasedEmbedmentDepth = Math.Round((poleLength * 0.1) + 0.6, 2);
            }

            if (startEmbedmentDepth.HasValue)
            {
                this.MinimumEmbedmentDepth = startEmbedmentDepth.Value;
            }
            else
            {
                this.MinimumEmbedmentDepth = lengthBasedEmbedmentDepth;
            }

            this.RequiredEmbedmentDepth = this.MinimumEmbedmentDepth;

            this.InitialNominalDepth = this.MinimumEmbedmentDepth;

            if (myUseLargPoleIncrement)
            {
                this.MaximumEmbedmentDepth = Math.Round(lengthBasedEmbedmentDepth + POLE_MAX_DEPTH_DELTA,1);
            }
            else
            {
                this.MaximumEmbedmentDepth = Math.Round(lengthBasedEmbedmentDepth + POLE_MAX_DEPTH_DELTA,2);
            }
        }

        /// <summary>
        /// Needs InitialNominalDepth set first. Diameters are in mm and depths in metres. Timber
        /// and fibreglass lose 8 mm of diameter per metre of depth, so butt 300 at 1.5 m gives 288
        /// mm at groundline.
        /// </summary>
        public void DetermineDerivedValuesInitial()
        {
            //Determine the min bore diameter based on the pole global dimensions.  This is used to determine what initial depth to use
            //MUst be in the AugerDiamters Array
            int minBoreDiam = 0;

            // Picks the first auger strictly wider than butt + 200: butt 300 gives 600, since 500
            // is not above 500. Beyond the table the last entry, 2000, is kept.
            foreach (int augerDiam in AugerDiameters)
            {
                minBoreDiam = augerDiam;
                if (minBoreDiam > this.RequestedPole.ButtDiameter + 200)
                { break; }
            }

            this.MinimumBoreDiameter = minBoreDiam;

            //Determine the pole stiffness based on the Initial guess at embedment depth
            switch (this.RequestedPole.PoleType.PoleTypeEnum)
            {
                case PoleTypeEnum.Timber:
                    this.ElGroundline = 33772.12102609027 * Math.Pow(
                        (this.RequestedPole.ButtDiameter - 8 * this.InitialNominalDepth),
                        4) / 64 * 1E-09;

                    this.ElButt = 33772.12102609027 * Math.Pow(
                        this.RequestedPole.ButtDiameter, 
                        4) / 64 * 1E-09;
                    break;
                case PoleTypeEnum.Concrete:
                    double groundlineElConc;
                    double buttElConc;

                    // Column 3 feeds ElGroundline and ElButt, and column 2 feeds the Uncracked
                    // values.
                    this.CalculateElForConcrete(3, out groundlineElConc, out buttElConc);
                    this.ElGroundline = groundlineElConc;
                    this.ElButt = buttElConc;

                    this.CalculateElForConcrete(2, out groundlineElConc, out buttElConc);
                    this.ElGroundlineUncracked = groundlineElConc;
                    this.ElButtUncracked = buttElConc;
                    break;
                case PoleTypeEnum.Steel:
                    double diameterAtGl = 0;
                    double insideDiaGl = 0;

                    // Linear taper from butt to tip. Butt 400, tip 200, length 20 and depth 2.5
                    // give 375. A zero Length uses the longest pole length of the same type.
                    diameterAtGl = this.RequestedPole.ButtDiameter - (this.RequestedPole.ButtDiameter - this.RequestedPole.TipDiameter) / this.GetPoleLength() * this.InitialNominalDepth;

                    insideDiaGl = diameterAtGl - 2 * this.RequestedPole.Thickness;

                    this.ElGroundline = 628318.53071795864 * (Math.Pow(diameterAtGl, 4.0) - Math.Pow(insideDiaGl, 4.0)) / 64000000000.0;
                    this.ElButt = 628318.53071795864 * (Math.Pow(RequestedPole.ButtDiameter, 4.0) - Math.Pow(RequestedPole.ButtDiameter - 2 * RequestedPole.Thickness, 4.0)) / 64000000000.0;
                    break;
                case PoleTypeEnum.Fibreglass:
                    //Hollow pole as per the Manufacturers' new data (2016)
                    this.ElGroundline = FIBREGLASS_CONSTANT * Math.PI * (Math.Pow((this.RequestedPole.ButtDiameter - 8 * this.InitialNominalDepth), 4.0) - Math.Pow((this.RequestedPole.ButtDiameter - 8 * this.InitialNominalDepth - 2 * this.RequestedPole.Thickness), 4.0)) / 64000000000.0;
                    this.ElButt = FIBREGLASS_CONSTANT * Math.PI * (Math.Pow(RequestedPole.ButtDiameter, 4.0) - Math.Pow((RequestedPole.ButtDiameter - 2 * RequestedPole.Thickness), 4.0)) / 64000000000.0;
                    break;
            }
        }

        /// <summary>
        /// Updates only depth-dependent values. Butt stiffness for timber, steel and fibreglass
        /// keeps the value from DetermineDerivedValuesInitial, which must run first.
        /// </summary>
        public void DetermineDerivedValuesRecalc (double initialNominalDepth)
        {
            this.InitialNominalDepth = initialNominalDepth;

            switch (this.RequestedPole.PoleType.PoleTypeEnum)
            {
                case PoleTypeEnum.Timber:
                    this.ElGroundline = 33772.12102609027 * Math.Pow(
                        (this.RequestedPole.ButtDiameter - 8 * this.InitialNominalDepth), 
                        4) / 64 * 1E-09;
                    break;
                case PoleTypeEnum.Concrete:
                    double groundlineElConc;
                    double buttElConc;

                    this.CalculateElForConcrete(3, out groundlineElConc, out buttElConc);

                    this.ElGroundline = groundlineElConc;
                    this.ElButt = buttElConc;

                    this.CalculateElForConcrete(2, out groundlineElConc, out buttElConc);
                    this.ElGroundlineUncracked = groundlineElConc;
                    this.ElButtUncracked = buttElConc;
                    break;
                case PoleTypeEnum.Steel:
                    double diameterAtGL = 0;
                    double insideDiaGl = 0;

                    diameterAtGL = this.RequestedPole.ButtDiameter - (this.RequestedPole.ButtDiameter - this.RequestedPole.TipDiameter) / this.GetPoleLength() * this.InitialNominalDepth;
                    insideDiaGl = diameterAtGL - 2 * this.RequestedPole.Thickness;

                    this.ElGroundline = 628318.53071795864 * (Math.Pow(diameterAtGL, 4.0) - Math.Pow(insideDiaGl, 4.0)) / 64000000000.0;  
                    break;
                case PoleTypeEnum.Fibreglass: // This is a hollow pole as per the Manufacturers' NEW data (2016)
                    this.ElGroundline = FIBREGLASS_CONSTANT * Math.PI * (Math.Pow((this.RequestedPole.ButtDiameter - 8 * this.InitialNominalDepth), 4.0) - Math.Pow((this.RequestedPole.ButtDiameter - 8 * this.InitialNominalDepth - 2 * this.RequestedPole.Thickness), 4.0)) / 64000000000.0;
                    break;
            }
        }

        /// <summary>
        /// A length of 0 means the longest pole of the same type in the database, and Max throws if
        /// that type has none.
        /// </summary>
        private double GetPoleLength()
        {
            double length = 0;
            if (this.RequestedPole.Length == 0)
            {
                length = myDb.Poles.Where(p => p.PoleTypeID == this.RequestedPole.PoleTypeID).Max(p => p.Length);
            }
            else
            {
                length = this.RequestedPole.Length;
            }
            return length;
        }

        private void CalculateElForConcrete(int lookupIndex, out double gl, out double butt)
        {
            double lookupValue = GetConcretePoleLookupValue(lookupIndex);
            double diameterAtGl = this.RequestedPole.ButtDiameter - (this.RequestedPole.ButtDiameter - this.RequestedPole.TipDiameter) / this.GetPoleLength() * this.InitialNominalDepth;
            double insideDiaGl = diameterAtGl - 2 * this.RequestedPole.Thickness;

            gl = lookupValue * Math.PI * (Math.Pow(diameterAtGl, 4.0) - Math.Pow(insideDiaGl, 4.0)) / 64000000000.0;
            butt = lookupValue * Math.PI * (Math.Pow(this.RequestedPole.ButtDiameter, 4.0) - Math.Pow((this.RequestedPole.ButtDiameter - 2 * this.RequestedPole.Thickness), 4.0)) / 64000000000.0;
        }

        /// <summary>
        /// The first row whose ultimate load equals UltimateTipLoad wins; prestressed 80 rows are
        /// chosen by length. No match returns 0.
        /// </summary>
        private double GetConcretePoleLookupValue(int lookupIndex)
        {
            double value = 0;

            var data = Concrete_RC_Data;
            if (this.RequestedPole.Prestressed)
            {
                data = Concrete_RPC_Data;
                if (this.RequestedPole.UltimateTipLoad == 80 && this.RequestedPole.Length <= 24)
                {
                    value = data[10, lookupIndex];// 24 m row for ultimate 80
                }
                else
                {
                    //Take the first value where the ULTIMATE lookup is equal to the user's entered ULTIMATE
                    //EL toughness of section beyond cracking (kN.m)
                    for (int i = 0; i < data.GetLength(0); i++)
                    {
                        if (data[i, 0] == this.RequestedPole.UltimateTipLoad && (this.RequestedPole.UltimateTipLoad != 80 || data[i, 1] > 24))
                        {
                            value = data[i, lookupIndex];
                            break;
                        }
                    }
                }
            }
            else
            {
                //Take the first value where the ULTIMATE lookup is equal to the user's entered ULTIMATE
                //EL toughness of section beyond cracking (kN.m)
                for (int i = 0; i < data.GetLength(0); i++)
                {
                    if (data[i, 0] == this.RequestedPole.UltimateTipLoad)
                    {
                        value = data[i, lookupIndex];
                        break;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Augercast Piles : Bore Sizes (mm)
        /// </summary>
        private static readonly int[] AugerDiameters = new int[] { 450, 500, 600, 750, 900, 1050, 1200, 1350, 1500, 1750, 2000 };

        //Columns:
        //Ultimate Moment      'kN.m
        //EL : Theoretical     'kN.m^2
        //EL : Mfr Claimed     'kN.m^2
        //EL Toughness of Section Beyond Cracking  'kN.m
        private static int[,] Concrete_RC_Data = new int[,]
        {
            { 6,   150, 44000, 7500 },
            { 10,  225, 44000, 7500 },
            { 16,  240, 45000, 9000 },
            { 24,  315, 46000, 10000 },
            { 32,  315, 47000, 11000 },
            { 40,  360, 48000, 12000 },
            { 60,  405, 49000, 13000 },
            { 80,  450,  51000, 16000 },
            { 100, 495, 55000, 20000 }
        };
        //Columns:
        //Ultimate Moment      'kN.m
        //EL : Theoretical     'kN.m^2
        //EL : Mfr Claimed     'kN.m^2
        //EL Toughness of Section Beyond Cracking  'kN.m
        private static int[,] Concrete_RPC_Data = new int[,]
        {
            { 16, 0, 49000, 12000 },
            { 20, 0, 49000, 12000 },
            { 24, 0, 49500, 12500 },
            { 28, 0, 50000, 13000 },
            { 32, 0, 50000, 13500 },
            { 36, 0, 50000, 14500 },
            { 40, 0, 50000, 14500 },
            { 44, 0, 50000, 15000 },
            { 52, 0, 50000, 15000 },
            { 60, 0, 50000, 15000 },
            { 80, 24, 51000, 16000 },
            { 80, 30, 53000, 18000 },
            { 100, 10, 53000, 18000 },
            { 140, 10, 53000, 18000 },
            { 180, 10, 53000, 18000 }
        };
    }
}
