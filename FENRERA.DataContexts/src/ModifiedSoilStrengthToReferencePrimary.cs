/*
 * Adds a required SoilTypePrimaryID column to dbo.SoilStrengths, indexed and tied by foreign key
 * to dbo.SoilTypePrimaries(Id), and Down undoes these steps in reverse.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ModifiedSoilStrengthToReferencePrimary : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SoilStrengths", "SoilTypePrimaryID", c => c.Int(nullable: false));
            CreateIndex("dbo.SoilStrengths", "SoilTypePrimaryID");
            AddForeignKey("dbo.SoilStrengths", "SoilTypePrimaryID", "dbo.SoilTypePrimaries", "Id");
        }
        
        public override void Down()
        {
            // The constraint and the index go first, since the column cannot be dropped while they
            // reference it.
            DropForeignKey("dbo.SoilStrengths", "SoilTypePrimaryID", "dbo.SoilTypePrimaries");
            DropIndex("dbo.SoilStrengths", new[] { "SoilTypePrimaryID" });
            DropColumn("dbo.SoilStrengths", "SoilTypePrimaryID");
        }
    }
}
