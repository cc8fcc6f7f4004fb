/*
 * Describes one pole design case: pole type and pole, soil source, backfill, water table, slope,
 * location, criticality and options, plus audit fields from ActionTracking. Equals compares the
 * design-relevant fields, and GetKeyCode folds them into a hash that also serves as GetHashCode.
 * ValidOutput checks the first stored Output's InputHashCode against the current GetKeyCode, so a
 * stored result counts only while the input it came from is unchanged. When UseUserSoil is set the
 * key is built from ListSoilLayers, which is not mapped and must be filled before hashing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace FENRERA.Entities
{

    public class Input : ActionTracking
    {
        /// <summary>
        /// New inputs start with CheckUltimate on; every other property keeps its type default.
        /// </summary>
        public Input()
        {
            this.CheckUltimate = true;
        }

        #region DB Fields
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Display(Name = "Name")]
        public string PoleName { get; set; }

        [Required]
        public int? PoleTypeID { get; set; }
        public virtual PoleType PoleType { get; set; }

        [Required]
        public int? PoleID { get; set; }
        public virtual Pole Pole { get; set; }

        [Required]
        public int? SoilDataID { get; set; }
        public virtual SoilData SoilData { get; set; }

        [Required, Display(Name = "Soil Occurrence")]
        public int? SoilOccurrenceID { get; set; }
        public virtual SoilOccurrence SoilOccurrence { get; set; }

        [Display(Name = "Min GL to top")]
        public double MinDistanceGroundlineToTop { get; set; }

        [Required]
        public int? BackfillTypeID { get; set; }
        public virtual BackfillType BackfillType { get; set; }

        [Display(Name = "Water Table Depth")]
        public double? DepthToWaterTable { get; set; }

        /// <summary>
        /// Falls back to 41 when DepthToWaterTable is null, so callers always get a number: null
        /// gives 41 and 3.5 gives 3.5.
        /// </summary>
        public double WaterTableDepthDerived
        {
            get
            {
                double waterTableDepth = 41;
                if (this.DepthToWaterTable.HasValue)
                    waterTableDepth = this.DepthToWaterTable.Value;
                return waterTableDepth;
            }
        }

        [Display(Name = "Ground Slope")]
        public double GroundSlope { get; set; }


        [Required]
        public int? ProjectID { get; set; }
        public virtual Project Project { get; set; }


        public Double? Latitude { get; set; }
        public Double? Longtitude { get; set; }

        /// <summary>
        /// Easting and Northing are not mapped, so they are not persisted with the record.
        /// </summary>
        [NotMapped]
        public Double? Easting { get; set; }
        [NotMapped]
        public Double? Northing { get; set; }

        [Display(Name = "Check Ultimate")]
        public bool CheckUltimate { get; set; }

        public bool UseUserSoil { get; set; }


        public int? CriticalityID { get; set; }
        public virtual Criticality Criticality { get; set; }

        /// <summary>
        /// Not mapped. GetKeyCode hashes these layers when UseUserSoil is true, so they must be
        /// loaded first or the key leaves the soil out entirely.
        /// </summary>
        [NotMapped]
        public List<SoilLayer> ListSoilLayers { get; set; }

        [NotMapped]
        public List<UserSoilLayer> ListUserSoilLayers { get; set; }

        #endregion

        #region Navigation
        [NotMapped]
        public SoilSymbolOccurrence SoilSymbolOccurrence { get; set; }

        public virtual ICollection<Output> Outputs { get; set; }
        public virtual ICollection<UserSoilLayer> UserSoilLayers { get; set; }

        public int Number { get; set; }

        [NotMapped]
        public string Input_Number { get; set; }
        [NotMapped]
        public bool ImportError { get; set; }

        [NotMapped]
        public string FootingDetail { get; set; }

        [NotMapped]
        public bool NotSaved { get; set; }


        #endregion

        #region Functions

        //This method only tests relevant properties to determine equality, it ignors enity tracking information
        public override bool Equals(object obj)
        {
            bool isEqualTo = false;

            // Any object that is not an Input, including null, is unequal. The ids,
            // MinDistanceGroundlineToTop, DepthToWaterTable and GroundSlope must match exactly.
            // ProjectID, PoleName, Number and the soil layer lists are not compared.
            if (obj is Input)
            {
                Input input = obj as Input;
                double threshold = 0.000001;

                // Structure
                if (this.PoleTypeID == input.PoleTypeID
                && this.PoleID == input.PoleID

                // Soil
                && this.SoilDataID == input.SoilDataID
                && this.SoilOccurrenceID == input.SoilOccurrenceID
                && this.MinDistanceGroundlineToTop == input.MinDistanceGroundlineToTop

                // Backfill                
                && this.BackfillTypeID == input.BackfillTypeID
                && this.DepthToWaterTable == input.DepthToWaterTable
                && this.GroundSlope == input.GroundSlope
                   
                // Other
                && this.CheckUltimate == input.CheckUltimate
                && this.UseUserSoil == input.UseUserSoil
                   
                   )
                {
                    // Latitude and Longtitude must each be null on both sides, or differ by less
                    // than the threshold. For example 1.0000001 and 1.0000005 differ by 4e-7 and
                    // count as equal, while null against a value never does.
                    if (this.CriticalityID == input.CriticalityID
                        && (((this.Latitude == null && input.Latitude == null) || (this.Latitude != null && input.Latitude != null && Math.Abs(this.Latitude.Value - input.Latitude.Value) < threshold)))
                        && (((this.Longtitude == null && input.Longtitude == null) || (this.Longtitude != null && input.Longtitude != null && Math.Abs(this.Longtitude.Value - input.Longtitude.Value) < threshold)))
                       )
                    {
                        isEqualTo = true;
                    }
                }

            }

            return isEqualTo;
        }


        /// <summary>
        /// Built from the same mutable fields as GetKeyCode, so changing any of them while the
        /// Input sits in a hash-based collection leaves it filed under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetKeyCode();
        }


        /// <summary>
        /// Returns the first Output only when it carries no InputHashCode, or one equal to the
        /// current GetKeyCode. It returns null otherwise, or when there are no outputs. Which
        /// output comes first depends on the collection's order.
        /// </summary>
        public Output ValidOutput()
        {
            Output output = null;

            if (this.Outputs != null)
            {
                if (this.Outputs.Count > 0)
                {

                    if (this.Outputs.First().InputHashCode == null || (this.Outputs.First().InputHashCode != null && this.Outputs.First().InputHashCode.Value == this.GetKeyCode()))
                    {
                        output = this.Outputs.First();
                    }
                }
            }

            return output;

        }

        /// <summary>
        /// Folds fields in as hash = hash * 23 + value, starting at 17; with PoleTypeID 1 the first
        /// step gives 17 * 23 + 1 = 392. Null ids are skipped rather than hashed, while
        /// DepthToWaterTable is hashed even when null. Both the order of the steps and the order of
        /// the soil layers change the result, so stored InputHashCode values stay comparable only
        /// while this sequence is kept.
        /// </summary>
        public int GetKeyCode()
        {
            int hash = 17;

            if (this.PoleTypeID != null)
                hash = hash * 23 + this.PoleTypeID.GetHashCode();

            if (this.PoleID != null)
                hash = hash * 23 + this.PoleID.GetHashCode();

            hash = hash * 23 + this.MinDistanceGroundlineToTop.GetHashCode();

            if (this.BackfillTypeID != null)
                hash = hash * 23 + this.BackfillTypeID.GetHashCode();

            hash = hash * 23 + this.DepthToWaterTable.GetHashCode();
            hash = hash * 23 + this.GroundSlope.GetHashCode();

            if (this.Latitude != null)
                hash = hash * 23 + this.Latitude.GetHashCode();
            if (this.Longtitude != null)
                hash = hash * 23 + this.Longtitude.GetHashCode();

            hash = hash * 23 + this.CheckUltimate.GetHashCode();

            if (this.CriticalityID != null)
                hash = hash * 23 + this.CriticalityID.GetHashCode();


            // User soil replaces the database soil in the key. Each layer's own key code is folded
            // in list order, and SoilDataID and SoilOccurrenceID are left out.
            if (this.UseUserSoil)
            {
                if (this.ListSoilLayers != null)
                    foreach (var layer in this.ListSoilLayers)
                    {
                        hash = hash * 23 + layer.GetKeyCode();
                    }
            }
            else
            {

                if (this.SoilDataID != null)
                    hash = hash * 23 + this.SoilDataID.GetHashCode();

                if (this.SoilOccurrenceID != null)
                    hash = hash * 23 + this.SoilOccurrenceID.GetHashCode();

            }

            return hash;
        }

        #endregion


    }


}
