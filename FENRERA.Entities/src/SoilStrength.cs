/*
 * Strength properties of a soil: code, name, primary soil type, SPT count, cohesion, friction
 * angle, densities, Eps50 and stiffnesses. The two Derived methods swap in the submerged value by
 * comparing a layer's base depth with the water table depth.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FENRERA.Entities
{
    public class SoilStrength
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public string Code { get; set; }

        [Display(Name = "Soil Strength")]
        public string Name { get; set; }


        public int? SoilTypePrimaryID { get; set; }
        public virtual SoilTypePrimary SoilTypePrimary { get; set; }


        public int? SptBlowCount { get; set; }
        public double? Cohesion { get; set; }
        public double? FrictionAngle { get; set; }
        public double Density { get; set; }
        public double? DensitySubmerged { get; set; }

        public double? Eps50 { get; set; }
        public SoilType2_Enum SoilType2 { get; set; }
        public int InitialStiffness { get; set; }
        public int? InitialStiffnessSubmerged { get; set; }



        public int? SoilStrengthCodeID { get; set; }
        public virtual SoilStrengthCode SoilStrengthCode { get; set; }


        /// <summary>
        /// Uses InitialStiffnessSubmerged only for sand, only when baseDepth is greater than or
        /// equal to depthToWaterTable, and only when a submerged value is set. SoilTypePrimary must
        /// be loaded or this throws.
        /// </summary>
        public int DerivedInitialStiffness(double baseDepth, double depthToWaterTable)
        {
            int iDerivedInitialStiffness = this.InitialStiffness;

            if (this.SoilTypePrimary.Id == SoilTypePrimary.Sand_Id && baseDepth >= depthToWaterTable)
                if (this.InitialStiffnessSubmerged.HasValue)
                    iDerivedInitialStiffness = this.InitialStiffnessSubmerged.Value;

            return iDerivedInitialStiffness;
        }
        /// <summary>
        /// Uses DensitySubmerged for sand or clay when depthToWaterTable is strictly less than
        /// baseDepth and a submerged value exists. With both depths at 2.5 the stiffness method
        /// switches to its submerged value, but this one keeps Density.
        /// </summary>
        public double DerivedDensity(double baseDepth, double depthToWaterTable)
        {
            double derivedDensity = this.Density;

            if (this.SoilTypePrimary.Id == SoilTypePrimary.Sand_Id || this.SoilTypePrimary.Id == SoilTypePrimary.Clay_Id)
            {
                if (depthToWaterTable < baseDepth)
                {
                    if (this.DensitySubmerged.HasValue)
                        derivedDensity = this.DensitySubmerged.Value;
                }

            }

            return derivedDensity;
        }




    }




}
