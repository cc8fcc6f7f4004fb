/*
 * Audit fields recording who created and last updated a record and when. Both dates display as
 * day/month/year, and Input derives from this class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FENRERA.Entities
{
    public class ActionTracking
    {
        [Display(Name = "Created By")]
        public Guid? CreatedBy { get; set; }

        [Display(Name = "Date Created")]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? DateCreated { get; set; }

        
        [Display(Name = "Updated By")]
        public Guid? UpdatedBy { get; set; }

        [Display(Name = "Date Updated")]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}")]
        public DateTime? DateUpdated { get; set; }

        /// <summary>
        /// Not mapped to a column, so it is never persisted and has to be filled in by whatever
        /// loads the record.
        /// </summary>
        [NotMapped]
        public string CreatedByName { get; set; }
        
    }
}
