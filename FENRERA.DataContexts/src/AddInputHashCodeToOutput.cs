/*
 * Adds an integer InputHashCode column to dbo.Outputs in Up and removes it again in Down.
 */
using System.Data.Entity.Migrations;

namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddInputHashCodeToOutput : DbMigration
    {
        public override void Up()
        {
            // Left nullable, so existing rows need no value.
            AddColumn("dbo.Outputs", "InputHashCode", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Outputs", "InputHashCode");
        }
    }
}
