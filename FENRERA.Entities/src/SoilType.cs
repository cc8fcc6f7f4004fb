using System;
using System.ComponentModel.DataAnnotations;


namespace FENRERA.Entities
{
    // class created to cater for new definition of soil types in the dropdown menus
    public class SoilType
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public string Name { get; set; }    // Chita Clay, Sand..


        public int? SoilTypePrimaryID { get; set; }
        public virtual SoilTypePrimary SoilTypePrimary { get; set; }


    }


}
