/*
 * Makes dbo.SoilStrengths.DensitySubmerged nullable; Down restores the required form.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DensitySubmergedIsNowNullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.SoilStrengths", "DensitySubmerged", c => c.Double());
        }
        
        public override void Down()
        {
            // Rows holding NULL by then block this change back.
            AlterColumn("dbo.SoilStrengths", "DensitySubmerged", c => c.Double(nullable: false));
        }
    }
}
