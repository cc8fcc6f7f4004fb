/*
 * Removes the PoleIndex and MinimumBoreDiameter columns from the Poles table, which discards
 * whatever values they held.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveMinBoreDiamAndPoleIndexFromPole1 : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.Poles", "PoleIndex");
            DropColumn("dbo.Poles", "MinimumBoreDiameter");
        }
        
        public override void Down()
        {
            // Re-adds both columns as required ints, but the dropped values are not restored.
            AddColumn("dbo.Poles", "MinimumBoreDiameter", c => c.Int(nullable: false));
            AddColumn("dbo.Poles", "PoleIndex", c => c.Int(nullable: false));
        }
    }
}
