/*
 * Changes TipDiameter and ButtDiameter on the Poles table from int to double, so diameters can
 * hold fractional values.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangePoleFieldsToDouble : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Poles", "TipDiameter", c => c.Double(nullable: false));
            AlterColumn("dbo.Poles", "ButtDiameter", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Converting back to int does not keep fractional parts, so a stored diameter such as
            // 12.5 cannot return unchanged.
            AlterColumn("dbo.Poles", "ButtDiameter", c => c.Int(nullable: false));
            AlterColumn("dbo.Poles", "TipDiameter", c => c.Int(nullable: false));
        }
    }
}
