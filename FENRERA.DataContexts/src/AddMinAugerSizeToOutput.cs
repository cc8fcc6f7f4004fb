/*
 * Adds a required integer MinAugerSize column to Outputs. Down drops that column again.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddMinAugerSizeToOutput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Outputs", "MinAugerSize", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Outputs", "MinAugerSize");
        }
    }
}
