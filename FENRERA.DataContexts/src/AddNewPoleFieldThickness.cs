/*
 * Adds a required double Thickness column to the Poles table, and Down drops it again.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddNewPoleFieldThickness : DbMigration
    {
        public override void Up()
        {
            // Not nullable, so each existing pole row needs a value.
            AddColumn("dbo.Poles", "Thickness", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Poles", "Thickness");
        }
    }
}
