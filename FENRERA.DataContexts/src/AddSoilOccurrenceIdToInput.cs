namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSoilOccurrenceIdToInput : DbMigration
    {
        public override void Up()
        {
            // Non-nullable, so every input row must carry a soil occurrence Id.
            AddColumn("dbo.Inputs", "SoilOccurrenceID", c => c.Int(nullable: false));
            CreateIndex("dbo.Inputs", "SoilOccurrenceID");
            AddForeignKey("dbo.Inputs", "SoilOccurrenceID", "dbo.SoilOccurrences", "Id");
        }
        
        public override void Down()
        {
            // The constraint goes first, then the index, then the column, because the column
            // cannot be dropped while they still reference it.
            DropForeignKey("dbo.Inputs", "SoilOccurrenceID", "dbo.SoilOccurrences");
            DropIndex("dbo.Inputs", new[] { "SoilOccurrenceID" });
            DropColumn("dbo.Inputs", "SoilOccurrenceID");
        }
    }
}
