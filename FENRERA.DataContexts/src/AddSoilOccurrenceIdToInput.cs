namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSoilOccurrenceIdToInput : DbMigration
    {
        public override void Up()
        {
            // Nullable, so input rows already there get no soil occurrence (the table is still
            // empty) and the foreign key holds; SetInputFieldsToRequired2 makes it required.
            AddColumn("dbo.Inputs", "SoilOccurrenceID", c => c.Int());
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
