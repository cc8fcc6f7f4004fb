using System;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    /// <summary>
    /// Load case lookup; an Output names the one that governed its result.
    /// </summary>
    public class Scenario
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public ScenarioEnum ScenarioEnum { get; set; }

        [Display(Name = "Governing Limit")]
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

}
