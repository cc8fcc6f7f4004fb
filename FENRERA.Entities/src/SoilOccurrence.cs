using System;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    /// <summary>
    /// Where in a soil landscape a profile occurs. It sorts by Name.
    /// </summary>
    public class SoilOccurrence : IComparable<SoilOccurrence>
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Display(Name = "Soil Occurrence")]
        public string Name { get; set; }

        int IComparable<SoilOccurrence>.CompareTo(SoilOccurrence other)
        {
            if (other == null)
                return 1;
            return string.Compare(this.Name, other.Name, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return this.Name;
        }
    }

}
