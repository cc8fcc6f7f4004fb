/*
 * Standard footing arrangement for a required pole type and backfill type, identified by drawing
 * number and arrangement.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    public class StandardConstruction
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Display(Name = "Drawing Number")]
        public string DrawingNumber { get; set; }
        public string Arrangement { get; set; }

        [Required, Display(Name = "Pole Type")]
        public int? PoleTypeID { get; set; }
        public virtual PoleType PoleType { get; set; }

        [Required, Display(Name = "Backfill Type")]
        public int? BackfillTypeID { get; set; }
        public virtual BackfillType BackfillType { get; set; }

        /// <summary>
        /// Joins the two parts with " ARR ": drawing "A" and arrangement "2" give "A ARR 2", and a
        /// null part becomes an empty string.
        /// </summary>
        public string FootingDetail
        {
            get { return DrawingNumber + " ARR " + Arrangement; }
        }


    }


}
