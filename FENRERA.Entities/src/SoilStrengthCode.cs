/*
 * Lookup record for a soil strength code, with Code, a Name labelled Strength, and a ToString that
 * returns that name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    public class SoilStrengthCode
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public string Code { get; set; }

        [Display(Name = "Strength")]
        public string Name { get; set; }


        public override string ToString()
        {
            return this.Name;
        }

    }


}
