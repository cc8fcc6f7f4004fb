/*
 * Creates dbo.SoilTypePrimaries, keyed by a database-generated identity Id with a nullable Code
 * string, and Down drops it.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedSoilTypePrimary : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.SoilTypePrimaries",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // SQL Server refuses this drop while dbo.SoilTypes or dbo.SoilStrengths still hold
            // foreign keys to the table, so those migrations must be rolled back first.
            DropTable("dbo.SoilTypePrimaries");
        }
    }
}
