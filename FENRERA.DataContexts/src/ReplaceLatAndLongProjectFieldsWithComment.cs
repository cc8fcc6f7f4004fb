/*
 * Replaces the Latitude and Longtitude columns of dbo.Projects with a nullable string Comment
 * column. Down restores them as nullable doubles.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ReplaceLatAndLongProjectFieldsWithComment : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Projects", "Comment", c => c.String());
            DropColumn("dbo.Projects", "Latitude");
            DropColumn("dbo.Projects", "Longtitude");
        }
        
        public override void Down()
        {
            // The restored coordinate columns come back empty, because Up discarded their values.
            AddColumn("dbo.Projects", "Longtitude", c => c.Double());
            AddColumn("dbo.Projects", "Latitude", c => c.Double());
            DropColumn("dbo.Projects", "Comment");
        }
    }
}
