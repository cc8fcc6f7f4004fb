/*
 * Creates the Inputs table with an identity key, non-null double measurements, an optional text
 * description and an optional link to a project; Down removes it.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddInput : DbMigration
    {
        public override void Up()
        {
            // ProjectID is left nullable, so an input need not belong to a project; it gets both a
            // foreign key and an index.
            CreateTable(
                "dbo.Inputs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Uplift = c.Double(nullable: false),
                        Compression = c.Double(nullable: false),
                        Description = c.String(),
                        SLZ = c.Double(nullable: false),
                        BLZ = c.Double(nullable: false),
                        SDZ = c.Double(nullable: false),
                        ProjectID = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Projects", t => t.ProjectID)
                .Index(t => t.ProjectID);
            
        }
        
        public override void Down()
        {
            // Reverses Up: the foreign key and index go before the table they belong to.
            DropForeignKey("dbo.Inputs", "ProjectID", "dbo.Projects");
            DropIndex("dbo.Inputs", new[] { "ProjectID" });
            DropTable("dbo.Inputs");
        }
    }
}
