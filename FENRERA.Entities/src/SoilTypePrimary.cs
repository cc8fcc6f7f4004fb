using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    // class created to cater for new definition of soil types in the dropdown menus
    public class SoilTypePrimary
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        [Display(Name = "Soil Type")]
        public string Name { get; set; }    // Chita Clay, Sand..

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// These must match the database ids of the clay and sand rows. They are mutable statics.
        /// </summary>
        public static int Clay_Id = 1;
        public static int Sand_Id = 2;


    }

}
