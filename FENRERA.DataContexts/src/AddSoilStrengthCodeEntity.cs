/*
 * Creates the dbo.SoilStrengthCodes table with an identity key and two optional text columns. Down
 * drops the table again.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSoilStrengthCodeEntity : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.SoilStrengthCodes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SoilStength = c.String(),
                        IncludesWordsInLower = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // The database refuses this drop while dbo.SoilStrengths still holds a foreign key to
            // this table, so AddSoilStrengthCodeIDToSoilStrength must be rolled back first.
            DropTable("dbo.SoilStrengthCodes");
        }
    }
}
