/*
 * Makes dbo.Inputs.DepthToWaterTable nullable in Up and makes it NOT NULL again in Down.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DepthToWaterTableIsNowNullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Inputs", "DepthToWaterTable", c => c.Double());
        }
        
        public override void Down()
        {
            // This fails while any row holds NULL in the column.
            AlterColumn("dbo.Inputs", "DepthToWaterTable", c => c.Double(nullable: false));
        }
    }
}
