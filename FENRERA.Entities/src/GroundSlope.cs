using System;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    /// <summary>
    /// Ground slope choice in degrees; Name is what the list shows.
    /// </summary>
    public class GroundSlope
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Required, Display(Name = "Ground Slope")]
        public string Name { get; set; }

        public double Value { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

}
