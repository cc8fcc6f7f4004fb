/*
 * Makes Inputs.PoleID required, and Down makes it nullable again; both directions keep its index
 * and its foreign key to dbo.Poles.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class SetInputFieldsToRequired11 : DbMigration
    {
        public override void Up()
        {
            // The key and index are dropped first and rebuilt afterwards because the column cannot
            // be altered while they depend on it. The alter fails if any row still has a null
            // PoleID.
            DropForeignKey("dbo.Inputs", "PoleID", "dbo.Poles");
            DropIndex("dbo.Inputs", new[] { "PoleID" });
            AlterColumn("dbo.Inputs", "PoleID", c => c.Int(nullable: false));
            CreateIndex("dbo.Inputs", "PoleID");
            AddForeignKey("dbo.Inputs", "PoleID", "dbo.Poles", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Inputs", "PoleID", "dbo.Poles");
            DropIndex("dbo.Inputs", new[] { "PoleID" });
            AlterColumn("dbo.Inputs", "PoleID", c => c.Int());
            CreateIndex("dbo.Inputs", "PoleID");
            AddForeignKey("dbo.Inputs", "PoleID", "dbo.Poles", "Id");
        }
    }
}
