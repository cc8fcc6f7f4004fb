/*
 * Creates the dbo.SoilOccurrences table, keyed by a database-generated identity Id with a Code
 * string, and Down drops it again along with any rows it holds.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSoilOccurrences : DbMigration
    {
        public override void Up()
        {
            // Code is nullable, so a row may be saved with only its generated Id.
            CreateTable(
                "dbo.SoilOccurrences",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.SoilOccurrences");
        }
    }
}
