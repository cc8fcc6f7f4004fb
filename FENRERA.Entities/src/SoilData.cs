using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    /// <summary>
    /// A soil landscape, named by its map symbol, with the occurrences it is found in.
    /// </summary>
    public class SoilData
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Required, Display(Name = "Soil Code")]
        public string Name { get; set; }

        public virtual ICollection<SoilSymbolOccurrence> SoilSymbolOccurrences { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

}
