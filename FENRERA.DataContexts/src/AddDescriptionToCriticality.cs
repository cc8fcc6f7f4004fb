/*
 * Gives dbo.Criticalities a free-text Description column on upgrade and drops it on downgrade.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Utilities;
    using System.Resources;
    
    public sealed partial class AddDescriptionToCriticality : DbMigration
    {
        public override void Up()
        {
            // c.String() with no arguments is nullable and sets no length limit, so existing
            // criticalities keep a null description.
            AddColumn("dbo.Criticalities", "Description", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Criticalities", "Description");
        }
    }
}
