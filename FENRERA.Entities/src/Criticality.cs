/*
 * Lookup record for a criticality level, holding an enum value, a name labelled Security for
 * display, and a description; ToString yields the name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FENRERA.Entities
{
    public class Criticality
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)
        public CriticalityEnum CriticalityEnum { get; set; }

        [Display(Name = "Security")]
        public virtual string Name { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return this.Name;
        }

    }
}
