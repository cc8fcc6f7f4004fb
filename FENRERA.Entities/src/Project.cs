using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    /// <summary>
    /// A named group of pole inputs. Id 1 is the default project.
    /// </summary>
    public class Project : ActionTracking
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Display(Name = "Project")]
        public string Name { get; set; }

        public virtual ICollection<Input> Inputs { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

}
