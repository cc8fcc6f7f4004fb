/*
 * Links each Output to an optional Scenarios row through a nullable integer column, backed by an
 * index and a foreign key to Scenarios.Id.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddGoverningLimitToOutput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Outputs", "GoverningLimitID", c => c.Int());
            CreateIndex("dbo.Outputs", "GoverningLimitID");
            AddForeignKey("dbo.Outputs", "GoverningLimitID", "dbo.Scenarios", "Id");
        }
        
        public override void Down()
        {
            // The foreign key is dropped first, then the index, then the column, because a column
            // still used by a constraint or index cannot be dropped.
            DropForeignKey("dbo.Outputs", "GoverningLimitID", "dbo.Scenarios");
            DropIndex("dbo.Outputs", new[] { "GoverningLimitID" });
            DropColumn("dbo.Outputs", "GoverningLimitID");
        }
    }
}
