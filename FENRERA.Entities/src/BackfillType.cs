/*
 * Lookup record for a backfill material, pairing a numeric key and an enum value with a display
 * name that ToString returns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FENRERA.Entities
{
    public class BackfillType
    {

        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public BackfillTypeEnum BackfillTypeEnum { get; set; }

        [Display(Name = "Backfill Type")]
        public string Name { get; set; }    // Chita Clay, Sand..

        /// <summary>
        /// Returns null while Name is unset.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }

}
