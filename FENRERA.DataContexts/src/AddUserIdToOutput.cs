/*
 * Adds a non-nullable Guid UserID column to dbo.Outputs; Down drops it and discards the stored
 * values.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddUserIdToOutput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Outputs", "UserID", c => c.Guid(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Outputs", "UserID");
        }
    }
}
