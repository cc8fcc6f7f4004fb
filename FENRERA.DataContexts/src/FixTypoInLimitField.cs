/*
 * Replaces the Limits column Criticality_Id with the column CrtiticalityID, renamed to
 * CriticalityID, then indexes the renamed column and adds a cascading foreign key to
 * dbo.Criticalities.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Utilities;
    using System.Resources;
    
    public sealed partial class FixTypoInLimitField : DbMigration
    {
        public override void Up()
        {
            // The constraint and the index must go before Criticality_Id can be dropped, and its
            // values are discarded, not copied into the renamed column.
            DropForeignKey("dbo.Limits", "Criticality_Id", "dbo.Criticalities");
            DropIndex("dbo.Limits", new[] { "Criticality_Id" });
            DropColumn("dbo.Limits", "Criticality_Id");
            RenameColumn("dbo.Limits", "CrtiticalityID", "CriticalityID");
            CreateIndex("dbo.Limits", "CriticalityID");
            // cascadeDelete: true means deleting a criticality also deletes every limit that
            // refers to it.
            AddForeignKey("dbo.Limits", "CriticalityID", "dbo.Criticalities", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
        }
    }
}
