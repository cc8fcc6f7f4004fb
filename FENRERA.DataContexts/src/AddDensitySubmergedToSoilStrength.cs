/*
 * Adds a required DensitySubmerged double column to dbo.SoilStrengths; Down removes it again.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDensitySubmergedToSoilStrength : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SoilStrengths", "DensitySubmerged", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Any stored densities are lost.
            DropColumn("dbo.SoilStrengths", "DensitySubmerged");
        }
    }
}
