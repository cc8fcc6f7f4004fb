/*
 * Adds SoilTypeID and SoilStrengthID back to SoilLayers as required integer columns, each with an
 * index and a foreign key. SoilTypeID references dbo.SoilTypes and SoilStrengthID references
 * dbo.SoilStrengths. Down removes them in reverse order.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RestoreSoilLayerFields : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SoilLayers", "SoilTypeID", c => c.Int(nullable: false));
            AddColumn("dbo.SoilLayers", "SoilStrengthID", c => c.Int(nullable: false));
            CreateIndex("dbo.SoilLayers", "SoilTypeID");
            CreateIndex("dbo.SoilLayers", "SoilStrengthID");
            AddForeignKey("dbo.SoilLayers", "SoilStrengthID", "dbo.SoilStrengths", "Id");
            AddForeignKey("dbo.SoilLayers", "SoilTypeID", "dbo.SoilTypes", "Id");
        }
        
        public override void Down()
        {
            // Constraints and indexes are dropped before the columns, because a column still used
            // by either cannot be dropped.
            DropForeignKey("dbo.SoilLayers", "SoilTypeID", "dbo.SoilTypes");
            DropForeignKey("dbo.SoilLayers", "SoilStrengthID", "dbo.SoilStrengths");
            DropIndex("dbo.SoilLayers", new[] { "SoilStrengthID" });
            DropIndex("dbo.SoilLayers", new[] { "SoilTypeID" });
            DropColumn("dbo.SoilLayers", "SoilStrengthID");
            DropColumn("dbo.SoilLayers", "SoilTypeID");
        }
    }
}
