/*
 * Adds a non-nullable boolean UseUserSoil column to dbo.Inputs in Up, and Down drops it along with
 * any stored values.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddUseUserSoilToInput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Inputs", "UseUserSoil", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Inputs", "UseUserSoil");
        }
    }
}
