/*
 * Links each row of dbo.Inputs to an optional row of dbo.Criticalities through a new CriticalityID
 * column, and removes that link on downgrade.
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
    
    public sealed partial class AddCriticalityToInput : DbMigration
    {
        public override void Up()
        {
            // c.Int() is nullable, so existing inputs start with null, which satisfies the foreign
            // key added below.
            AddColumn("dbo.Inputs", "CriticalityID", c => c.Int());
            CreateIndex("dbo.Inputs", "CriticalityID");
            AddForeignKey("dbo.Inputs", "CriticalityID", "dbo.Criticalities", "Id");
        }
        
        public override void Down()
        {
            // The column cannot be dropped while the constraint refers to it, so Down runs Up's
            // steps in reverse.
            DropForeignKey("dbo.Inputs", "CriticalityID", "dbo.Criticalities");
            DropIndex("dbo.Inputs", new[] { "CriticalityID" });
            DropColumn("dbo.Inputs", "CriticalityID");
        }
    }
}
