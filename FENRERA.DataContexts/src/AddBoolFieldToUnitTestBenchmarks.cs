/*
 * Adds a required boolean column, UseLargeIncrements, to dbo.UnitTestBenchmarks, so the table from
 * AddUnitTestBenchmarks must already exist. Down drops that column again.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddBoolFieldToUnitTestBenchmarks : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.UnitTestBenchmarks", "UseLargeIncrements", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.UnitTestBenchmarks", "UseLargeIncrements");
        }
    }
}
