/*
 * One user-entered soil layer belonging to an Input, with a thickness in metres, a primary soil
 * type and a strength code. BaseDepth and SoilStrength are not mapped, and layers order by
 * LayerNum.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    public class UserSoilLayer : IComparable<UserSoilLayer>
    {
        public UserSoilLayer()
        {

        }

        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public int? InputID { get; set; }
        public virtual Input Input { get; set; } // Navigation property   // FK to Input

        public double ThicknessM { get; set; }

        public int? SoilTypePrimaryID { get; set; }
        public virtual SoilTypePrimary SoilTypePrimary { get; set; }

        [Display(Name = "Layer")]
        public int LayerNum { get; set; }

        public int? SoilStrengthCodeID { get; set; }
        public virtual SoilStrengthCode SoilStrengthCode { get; set; }

        [NotMapped]
        public double BaseDepth { get; set; }

        [NotMapped]
        public SoilStrength SoilStrength { get; set; }

        /// <summary>
        /// Same ordering as SoilLayer: null sorts first, and an equal LayerNum gives 0.
        /// </summary>
        int IComparable<UserSoilLayer>.CompareTo(UserSoilLayer other)
        {
            if (other == null)
                return 1;
            if (this.LayerNum == other.LayerNum)
                return 0;
            else if (this.LayerNum < other.LayerNum)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Hashes LayerNum, ThicknessM and whichever ids are set, using (hash * 17) ^ value at each
        /// step. Id, InputID, BaseDepth and SoilStrength are left out, so two layers with the same
        /// values hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 19;

            hash = hash * 17 ^ this.LayerNum;
            hash = hash * 17 ^ this.ThicknessM.GetHashCode();

            if (this.SoilTypePrimaryID.HasValue)
                hash = hash * 17 ^ this.SoilTypePrimaryID.GetHashCode();
            if (this.SoilStrengthCodeID.HasValue)
                hash = hash * 17 ^ this.SoilStrengthCodeID.GetHashCode();

            return hash;
        }

    }


}
