/*
 * Converts the UserSoilLayers thickness from an integer centimetre column to a double metre
 * column, and copies the values across on upgrade.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeUserSoilThicknessToDouble : DbMigration
    {
        public override void Up()
        {
            // Thickness is now held in metres as a double, so 150 cm is stored as 1.5.
            AddColumn("dbo.UserSoilLayers", "ThicknessM", c => c.Double(nullable: false));
            // 100.0 forces a non-integer division: with 100, an int column would give 150 / 100 =
            // 1. The copy must run after the add and before the drop, or the values are lost.
            Sql("UPDATE dbo.UserSoilLayers SET ThicknessM = ThicknessCM / 100.0");
            DropColumn("dbo.UserSoilLayers", "ThicknessCM");
        }
        
        public override void Down()
        {
            AddColumn("dbo.UserSoilLayers", "ThicknessCM", c => c.Int(nullable: false));
            DropColumn("dbo.UserSoilLayers", "ThicknessM");
        }
    }
}
