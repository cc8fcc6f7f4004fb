using System;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    /// <summary>
    /// Factor applied to a pole type's ultimate tip load for one scenario.
    /// </summary>
    public class StrengthReductionFactor
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public int? PoleTypeID { get; set; }
        public virtual PoleType PoleType { get; set; }

        public int? ScenarioID { get; set; }
        public virtual Scenario Scenario { get; set; }

        public double Value { get; set; }
    }

}
