/*
 * Removes SoilTypeID and SoilStrengthID, along with their indexes and foreign keys, from
 * SoilLayers. Down restores both as required integer columns, indexed, with foreign keys to
 * dbo.SoilTypes.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TempRemovalOFSoilLayerFields : DbMigration
    {
        public override void Up()
        {
            // Each foreign key and index is removed before its column, since the column cannot be
            // dropped while they still use it.
            DropForeignKey("dbo.SoilLayers", "SoilStrengthID", "dbo.SoilTypes");
            DropForeignKey("dbo.SoilLayers", "SoilTypeID", "dbo.SoilTypes");
            DropIndex("dbo.SoilLayers", new[] { "SoilTypeID" });
            DropIndex("dbo.SoilLayers", new[] { "SoilStrengthID" });
            DropColumn("dbo.SoilLayers", "SoilTypeID");
            DropColumn("dbo.SoilLayers", "SoilStrengthID");
        }
        
        public override void Down()
        {
            AddColumn("dbo.SoilLayers", "SoilStrengthID", c => c.Int(nullable: false));
            AddColumn("dbo.SoilLayers", "SoilTypeID", c => c.Int(nullable: false));
            CreateIndex("dbo.SoilLayers", "SoilStrengthID");
            CreateIndex("dbo.SoilLayers", "SoilTypeID");
            AddForeignKey("dbo.SoilLayers", "SoilTypeID", "dbo.SoilTypes", "Id");
            AddForeignKey("dbo.SoilLayers", "SoilStrengthID", "dbo.SoilTypes", "Id");
        }
    }
}
