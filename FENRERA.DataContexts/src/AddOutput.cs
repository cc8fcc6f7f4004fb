/*
 * Entity Framework migration that creates the Outputs table, with foreign keys to Inputs, Projects
 * and Poles, and removes it again on rollback. Up builds the table with an identity key and an
 * index on each foreign-key column. Down undoes these steps in reverse: constraints first, then
 * indexes, then the table.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddOutput : DbMigration
    {
        /// <summary>
        /// Columns marked nullable: false reject nulls. ProjectID, the pole and run counts and the
        /// twelve double result columns accept null.
        /// </summary>
        public override void Up()
        {
            // The foreign keys need dbo.Inputs, dbo.Projects and dbo.Poles to exist before this
            // runs. Because ProjectID is nullable, an output row can exist without a project,
            // while InputID and RequiredPoleID must always point at a row.
            CreateTable(
                "dbo.Outputs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        InputID = c.Int(nullable: false),
                        ProjectID = c.Int(),
                        RequiredPoleID = c.Int(nullable: false),
                        NumberOfPolesCreated = c.Int(),
                        NumberOfPolesDeleted = c.Int(),
                        IncludesAnchoragesPole = c.Boolean(nullable: false),
                        NumberOfRunsCreated = c.Int(),
                        RequiredResultedImpOneJanus = c.Double(),
                        RequiredResultedImpOneVarcus = c.Double(),
                        RequiredResultedImpTwoJanus = c.Double(),
                        RequiredResultedImpTwoVarcus = c.Double(),
                        RequiredResultedImpThreeJanus = c.Double(),
                        RequiredResultedImpThreeVarcus = c.Double(),
                        RequiredResultedImpFourJanus = c.Double(),
                        RequiredResultedImpFourVarcus = c.Double(),
                        RequiredResultedImpFiveJanus = c.Double(),
                        RequiredResultedImpFiveVarcus = c.Double(),
                        RequiredResultedImpSixJanus = c.Double(),
                        RequiredResultedImpSixVarcus = c.Double(),
                        TotalCostOfTowers = c.Int(nullable: false),
                        DateAndTimeOfOutput = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Inputs", t => t.InputID)
                .ForeignKey("dbo.Projects", t => t.ProjectID)
                .ForeignKey("dbo.Poles", t => t.RequiredPoleID)
                .Index(t => t.InputID)
                .Index(t => t.ProjectID)
                .Index(t => t.RequiredPoleID);
            
        }
        
        /// <summary>
        /// Dropping the table discards every stored output row, so rolling back loses that data.
        /// </summary>
        public override void Down()
        {
            // The constraints go first so that the indexes and the table they rely on can then be
            // removed.
            DropForeignKey("dbo.Outputs", "RequiredPoleID", "dbo.Poles");
            DropForeignKey("dbo.Outputs", "ProjectID", "dbo.Projects");
            DropForeignKey("dbo.Outputs", "InputID", "dbo.Inputs");
            // Each index is dropped after its constraint and before the table.
            DropIndex("dbo.Outputs", new[] { "RequiredPoleID" });
            DropIndex("dbo.Outputs", new[] { "ProjectID" });
            DropIndex("dbo.Outputs", new[] { "InputID" });
            DropTable("dbo.Outputs");
        }
    }
}
