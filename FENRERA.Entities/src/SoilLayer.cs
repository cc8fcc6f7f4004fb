/*
 * One layer of a soil profile, identified by LayerNum and a thickness in cm, with links to a soil
 * strength and a symbol occurrence. Layers sort by LayerNum through IComparable. Input.GetKeyCode
 * folds in the value-based hash from GetKeyCode when user soil is chosen.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    public class SoilLayer : IComparable<SoilLayer>
    {
        public SoilLayer()
        {

        }

        /// <summary>
        /// Copies every field except Id. SoilStrength and SoilSymbolOccurrence end up as shared
        /// references rather than separate objects.
        /// </summary>
        public SoilLayer(SoilLayer copy)
        {
            this.ThicknessCM = copy.ThicknessCM;
            this.LayerNum = copy.LayerNum;

            this.SoilStrengthID = copy.SoilStrengthID;
            this.SoilStrength = copy.SoilStrength;

            this.SoilSymbolOccurrenceID = copy.SoilSymbolOccurrenceID;
            this.SoilSymbolOccurrence = copy.SoilSymbolOccurrence;

            this.BaseDepth = copy.BaseDepth;
        }

        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public int ThicknessCM { get; set; }

        public int LayerNum { get; set; }

        public int? SoilStrengthID { get; set; }
        public virtual SoilStrength SoilStrength { get; set; }

        public int? SoilSymbolOccurrenceID { get; set; }
        public virtual SoilSymbolOccurrence SoilSymbolOccurrence { get; set; }

        [NotMapped]
        public double BaseDepth { get; set; }

        /// <summary>
        /// Explicit implementation, so it is reached through IComparable&lt;SoilLayer&gt;, as
        /// List.Sort does. Null sorts before any layer, and an equal LayerNum compares as 0.
        /// </summary>
        int IComparable<SoilLayer>.CompareTo(SoilLayer other)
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
        /// Because * binds tighter than ^, each step is (hash * 17) ^ value. LayerNum 1 and
        /// ThicknessCM 50 give 19 × 17 = 323, then 323 ^ 1 = 322, 322 × 17 = 5474, and 5474 ^ 50 =
        /// 5456. Id and BaseDepth do not affect the key.
        /// </summary>
        public int GetKeyCode()
        {
            int hash = 19;

            hash = hash * 17 ^ LayerNum;
            hash = hash * 17 ^ ThicknessCM;

            if (this.SoilStrengthID != null)
                hash = hash * 17 ^ this.SoilStrengthID.GetHashCode();

            if (this.SoilSymbolOccurrenceID != null)
                hash = hash * 17 ^ this.SoilSymbolOccurrenceID.GetHashCode();

            return hash;
        }

    }


}
