/*
 * Creates the dbo.BatchOutputs table when the migration is applied and removes it when it is
 * rolled back. Up builds the table with an identity key, four nullable links to other tables and
 * an index on each link. Down takes those pieces apart in the reverse of that build order, then
 * drops the table.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddBatchOutput : DbMigration
    {
        public override void Up()
        {
            // Id is numbered by the database; the four ...ID columns are nullable, so a row may
            // lack a pole, criticality, backfill type or soil occurrence, and HasCpt is the only
            // other required column.
            CreateTable(
                "dbo.BatchOutputs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PoleID = c.Int(),
                        CriticalityID = c.Int(),
                        BackfillTypeID = c.Int(),
                        SoilSymbolOccurrenceID = c.Int(),
                        HasCpt = c.Boolean(nullable: false),
                        Line = c.Double(),
                        Station = c.Double(),
                        Offset = c.Double(),
                        Sta1 = c.Double(),
                        Sta2 = c.Double(),
                        JD = c.Double(),
                        Dif = c.Double(),
                        ESLWT = c.Double(),
                        Comment = c.Double(),
                        Depth = c.Double(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.BackfillTypes", t => t.BackfillTypeID)
                .ForeignKey("dbo.Criticalities", t => t.CriticalityID)
                .ForeignKey("dbo.Poles", t => t.PoleID)
                .ForeignKey("dbo.SoilSymbolOccurrences", t => t.SoilSymbolOccurrenceID)
                .Index(t => t.PoleID)
                .Index(t => t.CriticalityID)
                .Index(t => t.BackfillTypeID)
                .Index(t => t.SoilSymbolOccurrenceID);
            
        }
        
        public override void Down()
        {
            // Each foreign key is removed by the same column and target table pair it was declared
            // with in Up.
            DropForeignKey("dbo.BatchOutputs", "SoilSymbolOccurrenceID", "dbo.SoilSymbolOccurrences");
            DropForeignKey("dbo.BatchOutputs", "PoleID", "dbo.Poles");
            DropForeignKey("dbo.BatchOutputs", "CriticalityID", "dbo.Criticalities");
            DropForeignKey("dbo.BatchOutputs", "BackfillTypeID", "dbo.BackfillTypes");
            // Each index is identified by its single column, matching the Index calls in Up.
            DropIndex("dbo.BatchOutputs", new[] { "SoilSymbolOccurrenceID" });
            DropIndex("dbo.BatchOutputs", new[] { "BackfillTypeID" });
            DropIndex("dbo.BatchOutputs", new[] { "CriticalityID" });
            DropIndex("dbo.BatchOutputs", new[] { "PoleID" });
            // Dropping the table last discards every stored batch output row.
            DropTable("dbo.BatchOutputs");
        }
    }
}
