/*
 * Adds a nullable string column, UserGroupID, to Projects. It holds text rather than a Guid or
 * integer. Down removes it.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddUserGroupIDToProject : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Projects", "UserGroupID", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Projects", "UserGroupID");
        }
    }
}
