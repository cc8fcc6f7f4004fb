using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FENRERA.Entities
{
    /// <summary>
    /// Pole type lookup. PoleTypeEnum lets the calculator pick the stiffness and taper formulas.
    /// </summary>
    public class PoleType
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Display(Name = "Pole Type")]
        public string Name { get; set; }

        public PoleTypeEnum PoleTypeEnum { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

}
