/*
 * Adds a required boolean CheckUltimate column to dbo.Inputs on upgrade and removes it on
 * downgrade.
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
    
    public sealed partial class AddCheckUltimateToInput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Inputs", "CheckUltimate", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored CheckUltimate value.
            DropColumn("dbo.Inputs", "CheckUltimate");
        }
    }
}
