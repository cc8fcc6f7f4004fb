/*
 * Creates dbo.UnitTestBenchmarks, which holds Hamming and edit-distance scores with their
 * similarities, coefficients of determination and p-values, plus a threshold and a run date.
 * AddBoolFieldToUnitTestBenchmarks later adds a column to this table, so that migration must be
 * rolled back before this Down runs.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddUnitTestBenchmarks : DbMigration
    {
        public override void Up()
        {
            // Only the Hamming distance, the extracted string length, the Hamming similarity and
            // the run date are NOT NULL. Every edit-distance, regression and threshold value may
            // be NULL. RequiredPoleID is an optional, indexed foreign key to dbo.Poles.
            CreateTable(
                "dbo.UnitTestBenchmarks",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        HammingDistance = c.Int(nullable: false),
                        StringLenAfterExtraction = c.Int(nullable: false),
                        EditDistance = c.Int(),
                        SimilarityHamming = c.Double(nullable: false),
                        SimilarityEditDistance = c.Double(),
                        CoeffOfDeterminationHamming = c.Double(),
                        CoeffOfDeterminationEditDistance = c.Double(),
                        PValueHamming = c.Double(),
                        PValueEditDistance = c.Double(),
                        Threshold = c.Double(),
                        RunDate = c.DateTime(nullable: false),
                        RequiredPoleID = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Poles", t => t.RequiredPoleID)
                .Index(t => t.RequiredPoleID);
            
        }
        
        public override void Down()
        {
            // The foreign key and the index are removed before the table itself is dropped.
            DropForeignKey("dbo.UnitTestBenchmarks", "RequiredPoleID", "dbo.Poles");
            DropIndex("dbo.UnitTestBenchmarks", new[] { "RequiredPoleID" });
            DropTable("dbo.UnitTestBenchmarks");
        }
    }
}
