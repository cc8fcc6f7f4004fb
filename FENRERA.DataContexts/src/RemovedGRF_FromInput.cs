/*
 * Removes the GeotechReductionFactor column from dbo.Inputs, and Down re-adds it as a required
 * double.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RemovedGRF_FromInput : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.Inputs", "GeotechReductionFactor");
        }
        
        public override void Down()
        {
            // Values dropped by Up are not brought back.
            AddColumn("dbo.Inputs", "GeotechReductionFactor", c => c.Double(nullable: false));
        }
    }
}
