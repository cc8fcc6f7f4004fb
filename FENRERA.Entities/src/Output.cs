/*
 * Stores the result of one calculation for an Input: the required pole and embedment depth, the
 * minimum auger size, and groundline deflection and rotation limits, results and percentages for
 * the Ultimate, Serv and Perm cases. It also records the calculator version, when and by whom it
 * ran, and the governing scenario. InputHashCode holds the Input key code it was computed from,
 * which Input.ValidOutput checks. BackfillVolume derives a backfill quantity from the required
 * pole and the auger size.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    public class Output
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Required]
        public int? InputID { get; set; }
        public virtual Input Input { get; set; }

        public int? ProjectID { get; set; }
        public virtual Project Project { get; set; }

        public bool ValidCalc { get; set; }

        public int? RequiredPoleID { get; set; }
        public virtual Pole RequiredPole { get; set; }

        public double RequiredEmbedmentDepth { get; set; }
        public int MinAugerSize { get; set; }


        public Double? Ultimate_GL_DeflectionLimit { get; set; }
        public Double? Ultimate_GL_RotationLimit { get; set; }
        public Double? Ultimate_GL_DeflectionResult { get; set; }
        public Double? Ultimate_GL_RotationResult { get; set; }
        public Double? Ultimate_PercentRotationFromPoleStiffness { get; set; }


        public Double? Serv_GL_DeflectionLimit { get; set; }
        public Double? Serv_GL_RotationLimit { get; set; }
        public Double? Serv_GL_DeflectionResult { get; set; }
        public Double? Serv_GL_RotationResult { get; set; }
        public Double? Serv_PercentRotationFromPoleStiffness { get; set; }

        public Double? Perm_GL_DeflectionLimit { get; set; }
        public Double? Perm_GL_RotationLimit { get; set; }
        public Double? Perm_GL_DeflectionResult { get; set; }
        public Double? Perm_GL_RotationResult { get; set; }
        public Double? Perm_PercentRotationFromPoleStiffness { get; set; }

        public int CalculatorVersion { get; set; }
        public DateTime CalculationsDate { get; set; }
        public Guid? UserID { get; set; } // the person who ran the calcs

        public int? GoverningLimitID { get; set; }
        public virtual Scenario GoverningLimit { get; set; }

        public double? BendingMoment { get; set; }

        /// <summary>
        /// Copy of Input.GetKeyCode taken at calculation time; when it is null, Input.ValidOutput
        /// accepts this output whatever the input's current key.
        /// </summary>
        public int? InputHashCode { get; set; }

        [NotMapped]
        public string UserName { get; set; }

        /// <summary>
        /// Copies every result value from right, including InputHashCode. It skips Id, InputID,
        /// ProjectID and the navigation properties, so the row stays attached to its own Input and
        /// project. Throws NullReferenceException if right is null.
        /// </summary>
        public void Update(Output right)
        {
            ValidCalc = right.ValidCalc;

            RequiredPoleID = right.RequiredPoleID;
            RequiredEmbedmentDepth = right.RequiredEmbedmentDepth;


            Ultimate_GL_DeflectionResult = right.Ultimate_GL_DeflectionResult;
            Ultimate_GL_RotationResult = right.Ultimate_GL_RotationResult;
            Ultimate_GL_DeflectionLimit = right.Ultimate_GL_DeflectionLimit;
            Ultimate_GL_RotationLimit = right.Ultimate_GL_RotationLimit;
            Ultimate_PercentRotationFromPoleStiffness = right.Ultimate_PercentRotationFromPoleStiffness;

            Serv_GL_DeflectionResult = right.Serv_GL_DeflectionResult;
            Serv_GL_RotationResult = right.Serv_GL_RotationResult;
            Serv_GL_DeflectionLimit = right.Serv_GL_DeflectionLimit;
            Serv_GL_RotationLimit = right.Serv_GL_RotationLimit;
            Serv_PercentRotationFromPoleStiffness = right.Serv_PercentRotationFromPoleStiffness;

            Perm_GL_DeflectionResult = right.Perm_GL_DeflectionResult;
            Perm_GL_RotationResult = right.Perm_GL_RotationResult;
            Perm_GL_DeflectionLimit = right.Perm_GL_DeflectionLimit;
            Perm_GL_RotationLimit = right.Perm_GL_RotationLimit;
            Perm_PercentRotationFromPoleStiffness = right.Perm_PercentRotationFromPoleStiffness;

            CalculationsDate = right.CalculationsDate;
            UserID = right.UserID;
            MinAugerSize = right.MinAugerSize;

            GoverningLimitID = right.GoverningLimitID;

            CalculatorVersion = right.CalculatorVersion;

            this.BendingMoment = right.BendingMoment;

            this.InputHashCode = right.InputHashCode;

        }


        /// <summary>
        /// Returns null without a RequiredPole. Otherwise it averages two ring volumes over
        /// RequiredEmbedmentDepth between the auger hole and the pole: one uses the butt diameter,
        /// the other the diameter tapered linearly from butt toward tip at that depth. Dividing by
        /// 1000 and halving turns the mm diameters into radii in metres.
        /// </summary>
        public double? BackfillVolume()
        {
            double? result = null;
            double? volumePerHoleReport = null;
            double? standardVolumePerHole = null;

            if (RequiredPole != null)
            {
                // volume = pi x RDE x ((AugerDiameter/2)^2 - (PoleDiameter/2)^2)
                double polingHoleDiameter = ((double)(MinAugerSize / 1000.0)) / 2;
                double poleAtButtDiameter = (((double)RequiredPole.ButtDiameter / 1000.0)) / 2;
                // Example with auger 600, butt 300, tip 200, Length 12 and depth 2: radii 0.3 and
                // 0.15 give π × 2 × (0.09 − 0.0225) ≈ 0.424.
                standardVolumePerHole = Math.PI * RequiredEmbedmentDepth * ((polingHoleDiameter * polingHoleDiameter) - (poleAtButtDiameter * poleAtButtDiameter));

                // For this calc - Tip and Butt in mm
                double poleDiameterInterpolatedToRDE = ((double)RequiredPole.ButtDiameter - (RequiredEmbedmentDepth / (double)RequiredPole.Length) * (double)(RequiredPole.ButtDiameter - RequiredPole.TipDiameter)) / 2000.0;

                // volume = pi x RDE x ((AugerDiameter/2)^2 - (PoleDiameter/2)^2)
                double volumePerHoleBasedOnRequiredEmbedmentDepth = Math.PI * RequiredEmbedmentDepth * ((polingHoleDiameter * polingHoleDiameter) - (poleDiameterInterpolatedToRDE * poleDiameterInterpolatedToRDE));
                // In the same example the tapered diameter is 300 − (2/12) × 100 ≈ 283.3, a radius
                // of about 0.1417, which gives about 0.439. At a depth equal to Length the taper
                // reaches the tip diameter.
                volumePerHoleReport = volumePerHoleBasedOnRequiredEmbedmentDepth;


                // Averaging the example's 0.424 and 0.439 gives about 0.432.
                result = (standardVolumePerHole + volumePerHoleReport) / 2.0;
            }
            return result;
        }


    }

}
