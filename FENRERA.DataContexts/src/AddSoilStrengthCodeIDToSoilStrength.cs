/*
 * Links dbo.SoilStrengths to dbo.SoilStrengthCodes through a new indexed SoilStrengthCodeID
 * foreign-key column. Down undoes these steps in reverse order.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSoilStrengthCodeIDToSoilStrength : DbMigration
    {
        public override void Up()
        {
            // c.Int() is nullable, so existing rows get NULL and need no matching code row.
            AddColumn("dbo.SoilStrengths", "SoilStrengthCodeID", c => c.Int());
            CreateIndex("dbo.SoilStrengths", "SoilStrengthCodeID");
            AddForeignKey("dbo.SoilStrengths", "SoilStrengthCodeID", "dbo.SoilStrengthCodes", "Id");
        }
        
        public override void Down()
        {
            // The constraint and the index both depend on the column, so they are removed before
            // DropColumn.
            DropForeignKey("dbo.SoilStrengths", "SoilStrengthCodeID", "dbo.SoilStrengthCodes");
            DropIndex("dbo.SoilStrengths", new[] { "SoilStrengthCodeID" });
            DropColumn("dbo.SoilStrengths", "SoilStrengthCodeID");
        }
    }
}
