using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FENRERA.Entities
{
    /// <summary>
    /// One pole of the catalogue. Diameters and wall thickness are in mm, length in m and the
    /// ultimate tip load in kN. A Length of 0 means the longest pole of the same type.
    /// </summary>
    public class Pole
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Display(Name = "Pole")]
        public string Designation { get; set; }

        public int? PoleTypeID { get; set; }
        public virtual PoleType PoleType { get; set; }

        public double Length { get; set; }
        public double UltimateTipLoad { get; set; }
        public double ButtDiameter { get; set; }
        public double TipDiameter { get; set; }
        public double Thickness { get; set; }

        public bool Stay { get; set; }
        public bool Prestressed { get; set; }

        /// <summary>
        /// Only poles of the same class are offered as the next size up.
        /// </summary>
        public string PoleClass { get; set; }

        public override string ToString()
        {
            return this.Designation;
        }
    }

}
