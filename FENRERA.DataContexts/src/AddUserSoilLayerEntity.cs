/*
 * Creates the dbo.UserSoilLayers table, where each row describes a soil layer by primary type,
 * optional strength code, thickness and rate, and links to Inputs, SoilStrengthCodes and
 * SoilTypePrimaries. Down undoes Up by removing the constraints and indexes before the table.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddUserSoilLayerEntity : DbMigration
    {
        public override void Up()
        {
            // Id is an identity key. InputID and SoilStrengthCodeID are nullable, so a layer can
            // exist without an input or a strength code, while SoilTypePrimaryID is required.
            CreateTable(
                "dbo.UserSoilLayers",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        InputID = c.Int(),
                        SoilTypePrimaryID = c.Int(nullable: false),
                        SoilStrengthCodeID = c.Int(),
                        ThicknessCM = c.Int(nullable: false),
                        User1RatePerHourTons = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Inputs", t => t.InputID)
                .ForeignKey("dbo.SoilStrengthCodes", t => t.SoilStrengthCodeID)
                .ForeignKey("dbo.SoilTypePrimaries", t => t.SoilTypePrimaryID)
                .Index(t => t.InputID)
                .Index(t => t.SoilTypePrimaryID)
                .Index(t => t.SoilStrengthCodeID);
            
        }
        
        public override void Down()
        {
            // Foreign keys, then indexes, are dropped in the reverse of the order Up created them,
            // leaving DropTable a bare table.
            DropForeignKey("dbo.UserSoilLayers", "SoilTypePrimaryID", "dbo.SoilTypePrimaries");
            DropForeignKey("dbo.UserSoilLayers", "SoilStrengthCodeID", "dbo.SoilStrengthCodes");
            DropForeignKey("dbo.UserSoilLayers", "InputID", "dbo.Inputs");
            DropIndex("dbo.UserSoilLayers", new[] { "SoilStrengthCodeID" });
            DropIndex("dbo.UserSoilLayers", new[] { "SoilTypePrimaryID" });
            DropIndex("dbo.UserSoilLayers", new[] { "InputID" });
            DropTable("dbo.UserSoilLayers");
        }
    }
}
