/*
 * Adds a required AllowPublicAccess flag to Projects, and Down removes it.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPublicToProjects : DbMigration
    {
        public override void Up()
        {
            // The default of false gives existing Projects rows a value, so this non-nullable
            // column can be added to a table that already holds rows.
            AddColumn("dbo.Projects", "AllowPublicAccess", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Projects", "AllowPublicAccess");
        }
    }
}
