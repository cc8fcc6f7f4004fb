/*
 * Removes the RequiredEmbedmentDepth column from dbo.Inputs, and Down re-adds it as a required
 * double.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RemovedRequiredDepthFromPole : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.Inputs", "RequiredEmbedmentDepth");
        }
        
        public override void Down()
        {
            // Values dropped by Up are not brought back.
            AddColumn("dbo.Inputs", "RequiredEmbedmentDepth", c => c.Double(nullable: false));
        }
    }
}
