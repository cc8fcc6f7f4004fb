/*
 * Adds a required integer Number column to both Inputs and Projects. Down drops the two columns in
 * reverse order, with Projects first.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddNumberToProjectAndInput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Inputs", "Number", c => c.Int(nullable: false));
            AddColumn("dbo.Projects", "Number", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Projects", "Number");
            DropColumn("dbo.Inputs", "Number");
        }
    }
}
