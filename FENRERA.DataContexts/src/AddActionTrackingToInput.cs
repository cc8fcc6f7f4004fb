/*
 * Adds audit tracking to Inputs: who created and last updated each row, as non-nullable Guids, and
 * when, as non-nullable date-times. Down removes the same four columns.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddActionTrackingToInput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Inputs", "CreatedBy", c => c.Guid(nullable: false));
            AddColumn("dbo.Inputs", "DateCreated", c => c.DateTime(nullable: false));
            AddColumn("dbo.Inputs", "UpdatedBy", c => c.Guid(nullable: false));
            AddColumn("dbo.Inputs", "DateUpdated", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up added them; no constraint links
            // them.
            DropColumn("dbo.Inputs", "DateUpdated");
            DropColumn("dbo.Inputs", "UpdatedBy");
            DropColumn("dbo.Inputs", "DateCreated");
            DropColumn("dbo.Inputs", "CreatedBy");
        }
    }
}
