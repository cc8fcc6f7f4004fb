/*
 * Stores, for one required criticality, the deflection and rotation limits for the Ult, Serv and
 * Perm cases.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FENRERA.Entities
{
    public class Limit
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Required, Display(Name = "Criticality")]
        public int? CriticalityID { get; set; }
        public virtual Criticality Criticality { get; set; }

        /// <summary>
        /// Non-nullable, so an unset limit reads as zero rather than as missing.
        /// </summary>
        public double UltDeflectionLimit { get; set; }
        public double UltRotationLimit { get; set; }

        public double ServDeflectionLimit { get; set; }
        public double ServRotationLimit { get; set; }

        public double PermDeflectionLimit { get; set; }
        public double PermRotationLimit { get; set; }

    }
}
