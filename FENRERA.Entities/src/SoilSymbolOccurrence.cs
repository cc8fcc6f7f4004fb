/*
 * Joins one SoilData with one SoilOccurrence and carries their soil profile: the layer count, a
 * maximum depth held as text, warnings, and the SoilLayer collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    public class SoilSymbolOccurrence
    {
        [Key]
        public virtual Int32 Id { get; set; }

        public virtual Int32 SoilDataID { get; set; }
        public virtual Int32 SoilOccurrenceID { get; set; }
        public virtual SoilData SoilData { get; set; }
        public virtual SoilOccurrence SoilOccurrence { get; set; }

        public int NumberOfLayers { get; set; }
        public string MaxDepth { get; set; }

        public string Warnings { get; set; }

        public virtual ICollection<SoilLayer> SoilLayers { get; set; }
    }


}
