/*
 * Creates two tables and can remove them again. SoilSymbolOccurrences links a SoilDatas row to a
 * SoilOccurrences row, with free-text remarks. SoilLayers holds layer rows that point at soil
 * types and, optionally, at one of those links. The Entity Framework migration runner calls Up to
 * apply the change and Down to reverse it, and Down undoes Up's steps in reverse dependency order.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSoilDataOccurrenceManyToManySupport1 : DbMigration
    {
        public override void Up()
        {
            // This table is created first because SoilLayers below declares a foreign key into it,
            // so it must exist before that key is added.
            CreateTable(
                "dbo.SoilSymbolOccurrences",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilDataID = c.Int(nullable: false),
                        SoilOccurrenceID = c.Int(nullable: false),
                        Remarks = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SoilDatas", t => t.SoilDataID)
                .ForeignKey("dbo.SoilOccurrences", t => t.SoilOccurrenceID)
                .Index(t => t.SoilDataID)
                .Index(t => t.SoilOccurrenceID);
            
            // SoilTypeID is required, while SoilStrengthID, SoilSymbolOccurrenceID, Thickness and
            // Depth accept null. Both SoilTypeID and SoilStrengthID reference dbo.SoilTypes.
            CreateTable(
                "dbo.SoilLayers",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilTypeID = c.Int(nullable: false),
                        SoilStrengthID = c.Int(),
                        SoilSymbolOccurrenceID = c.Int(),
                        Thickness = c.Int(),
                        Depth = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SoilTypes", t => t.SoilStrengthID)
                .ForeignKey("dbo.SoilSymbolOccurrences", t => t.SoilSymbolOccurrenceID)
                .ForeignKey("dbo.SoilTypes", t => t.SoilTypeID)
                .Index(t => t.SoilTypeID)
                .Index(t => t.SoilStrengthID)
                .Index(t => t.SoilSymbolOccurrenceID);
            
        }
        
        public override void Down()
        {
            // Foreign keys are removed before their indexes and tables, since a table still
            // referenced by a constraint cannot be dropped.
            DropForeignKey("dbo.SoilSymbolOccurrences", "SoilOccurrenceID", "dbo.SoilOccurrences");
            DropForeignKey("dbo.SoilLayers", "SoilTypeID", "dbo.SoilTypes");
            DropForeignKey("dbo.SoilLayers", "SoilSymbolOccurrenceID", "dbo.SoilSymbolOccurrences");
            DropForeignKey("dbo.SoilLayers", "SoilStrengthID", "dbo.SoilTypes");
            DropForeignKey("dbo.SoilSymbolOccurrences", "SoilDataID", "dbo.SoilDatas");
            DropIndex("dbo.SoilLayers", new[] { "SoilSymbolOccurrenceID" });
            DropIndex("dbo.SoilLayers", new[] { "SoilStrengthID" });
            DropIndex("dbo.SoilLayers", new[] { "SoilTypeID" });
            DropIndex("dbo.SoilSymbolOccurrences", new[] { "SoilOccurrenceID" });
            DropIndex("dbo.SoilSymbolOccurrences", new[] { "SoilDataID" });
            // SoilLayers is dropped first because it references SoilSymbolOccurrences.
            DropTable("dbo.SoilLayers");
            DropTable("dbo.SoilSymbolOccurrences");
        }
    }
}
