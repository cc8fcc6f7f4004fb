namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class SetInputFieldsToRequired2 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SetInputFieldsToRequired2));
        
        string IMigrationMetadata.Id
        {
            get { return "201805230449520_SetInputFieldsToRequired2"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            DropForeignKey("dbo.Inputs", "BackfillTypeID", "dbo.BackfillTypes");
            DropForeignKey("dbo.Inputs", "SoilDataID", "dbo.SoilDatas");
            DropForeignKey("dbo.Inputs", "SoilOccurrenceID", "dbo.SoilOccurrences");
            DropIndex("dbo.Inputs", new[] { "SoilDataID" });
            DropIndex("dbo.Inputs", new[] { "SoilOccurrenceID" });
            DropIndex("dbo.Inputs", new[] { "BackfillTypeID" });
            AlterColumn("dbo.Inputs", "SoilDataID", c => c.Int(nullable: false));
            AlterColumn("dbo.Inputs", "SoilOccurrenceID", c => c.Int(nullable: false));
            AlterColumn("dbo.Inputs", "BackfillTypeID", c => c.Int(nullable: false));
            CreateIndex("dbo.Inputs", "SoilDataID");
            CreateIndex("dbo.Inputs", "SoilOccurrenceID");
            CreateIndex("dbo.Inputs", "BackfillTypeID");
            AddForeignKey("dbo.Inputs", "BackfillTypeID", "dbo.BackfillTypes", "Id", cascadeDelete: true);
            AddForeignKey("dbo.Inputs", "SoilDataID", "dbo.SoilDatas", "Id", cascadeDelete: true);
            AddForeignKey("dbo.Inputs", "SoilOccurrenceID", "dbo.SoilOccurrences", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Inputs", "SoilOccurrenceID", "dbo.SoilOccurrences");
            DropForeignKey("dbo.Inputs", "SoilDataID", "dbo.SoilDatas");
            DropForeignKey("dbo.Inputs", "BackfillTypeID", "dbo.BackfillTypes");
            DropIndex("dbo.Inputs", new[] { "BackfillTypeID" });
            DropIndex("dbo.Inputs", new[] { "SoilOccurrenceID" });
            DropIndex("dbo.Inputs", new[] { "SoilDataID" });
            AlterColumn("dbo.Inputs", "BackfillTypeID", c => c.Int());
            AlterColumn("dbo.Inputs", "SoilOccurrenceID", c => c.Int());
            AlterColumn("dbo.Inputs", "SoilDataID", c => c.Int());
            CreateIndex("dbo.Inputs", "BackfillTypeID");
            CreateIndex("dbo.Inputs", "SoilOccurrenceID");
            CreateIndex("dbo.Inputs", "SoilDataID");
            AddForeignKey("dbo.Inputs", "SoilOccurrenceID", "dbo.SoilOccurrences", "Id");
            AddForeignKey("dbo.Inputs", "SoilDataID", "dbo.SoilDatas", "Id");
            AddForeignKey("dbo.Inputs", "BackfillTypeID", "dbo.BackfillTypes", "Id");
        }
    }
}
