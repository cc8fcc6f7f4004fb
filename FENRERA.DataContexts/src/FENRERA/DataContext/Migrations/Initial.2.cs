namespace FENRERA.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial));
        
        string IMigrationMetadata.Id
        {
            get { return "201902190013265_Initial"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.UnitTestBenchmarks", "RequiredPoleID", "dbo.Poles");
            DropForeignKey("dbo.StrengthReductionFactors", "ScenarioID", "dbo.Scenarios");
            DropForeignKey("dbo.StrengthReductionFactors", "PoleTypeID", "dbo.PoleTypes");
            DropForeignKey("dbo.SoilTypes", "SoilTypePrimaryID", "dbo.SoilTypePrimaries");
            DropForeignKey("dbo.Limits", "CriticalityID", "dbo.Criticalities");
            DropForeignKey("dbo.UserSoilLayers", "SoilTypePrimaryID", "dbo.SoilTypePrimaries");
            DropForeignKey("dbo.UserSoilLayers", "SoilStrengthCodeID", "dbo.SoilStrengthCodes");
            DropForeignKey("dbo.UserSoilLayers", "InputID", "dbo.Inputs");
            DropForeignKey("dbo.Inputs", "SoilOccurrenceID", "dbo.SoilOccurrences");
            DropForeignKey("dbo.Inputs", "SoilDataID", "dbo.SoilDatas");
            DropForeignKey("dbo.Inputs", "PoleTypeID", "dbo.PoleTypes");
            DropForeignKey("dbo.Inputs", "PoleID", "dbo.Poles");
            DropForeignKey("dbo.Outputs", "RequiredPoleID", "dbo.Poles");
            DropForeignKey("dbo.Outputs", "ProjectID", "dbo.Projects");
            DropForeignKey("dbo.Inputs", "ProjectID", "dbo.Projects");
            DropForeignKey("dbo.Outputs", "InputID", "dbo.Inputs");
            DropForeignKey("dbo.Outputs", "GoverningLimitID", "dbo.Scenarios");
            DropForeignKey("dbo.Inputs", "CriticalityID", "dbo.Criticalities");
            DropForeignKey("dbo.Inputs", "BackfillTypeID", "dbo.BackfillTypes");
            DropForeignKey("dbo.BatchOutputs", "SoilSymbolOccurrenceID", "dbo.SoilSymbolOccurrences");
            DropForeignKey("dbo.SoilSymbolOccurrences", "SoilOccurrenceID", "dbo.SoilOccurrences");
            DropForeignKey("dbo.SoilLayers", "SoilSymbolOccurrenceID", "dbo.SoilSymbolOccurrences");
            DropForeignKey("dbo.SoilLayers", "SoilStrengthID", "dbo.SoilStrengths");
            DropForeignKey("dbo.SoilStrengths", "SoilTypePrimaryID", "dbo.SoilTypePrimaries");
            DropForeignKey("dbo.SoilStrengths", "SoilStrengthCodeID", "dbo.SoilStrengthCodes");
            DropForeignKey("dbo.SoilSymbolOccurrences", "SoilDataID", "dbo.SoilDatas");
            DropForeignKey("dbo.BatchOutputs", "PoleID", "dbo.Poles");
            DropForeignKey("dbo.Poles", "PoleTypeID", "dbo.PoleTypes");
            DropForeignKey("dbo.BatchOutputs", "CriticalityID", "dbo.Criticalities");
            DropForeignKey("dbo.BatchOutputs", "BackfillTypeID", "dbo.BackfillTypes");
            DropIndex("dbo.UnitTestBenchmarks", new[] { "RequiredPoleID" });
            DropIndex("dbo.StrengthReductionFactors", new[] { "PoleTypeID" });
            DropIndex("dbo.StrengthReductionFactors", new[] { "ScenarioID" });
            DropIndex("dbo.SoilTypes", new[] { "SoilTypePrimaryID" });
            DropIndex("dbo.Limits", new[] { "CriticalityID" });
            DropIndex("dbo.UserSoilLayers", new[] { "SoilStrengthCodeID" });
            DropIndex("dbo.UserSoilLayers", new[] { "SoilTypePrimaryID" });
            DropIndex("dbo.UserSoilLayers", new[] { "InputID" });
            DropIndex("dbo.Outputs", new[] { "GoverningLimitID" });
            DropIndex("dbo.Outputs", new[] { "RequiredPoleID" });
            DropIndex("dbo.Outputs", new[] { "ProjectID" });
            DropIndex("dbo.Outputs", new[] { "InputID" });
            DropIndex("dbo.Inputs", new[] { "CriticalityID" });
            DropIndex("dbo.Inputs", new[] { "ProjectID" });
            DropIndex("dbo.Inputs", new[] { "BackfillTypeID" });
            DropIndex("dbo.Inputs", new[] { "SoilOccurrenceID" });
            DropIndex("dbo.Inputs", new[] { "SoilDataID" });
            DropIndex("dbo.Inputs", new[] { "PoleID" });
            DropIndex("dbo.Inputs", new[] { "PoleTypeID" });
            DropIndex("dbo.SoilStrengths", new[] { "SoilStrengthCodeID" });
            DropIndex("dbo.SoilStrengths", new[] { "SoilTypePrimaryID" });
            DropIndex("dbo.SoilLayers", new[] { "SoilSymbolOccurrenceID" });
            DropIndex("dbo.SoilLayers", new[] { "SoilStrengthID" });
            DropIndex("dbo.SoilSymbolOccurrences", new[] { "SoilOccurrenceID" });
            DropIndex("dbo.SoilSymbolOccurrences", new[] { "SoilDataID" });
            DropIndex("dbo.Poles", new[] { "PoleTypeID" });
            DropIndex("dbo.BatchOutputs", new[] { "SoilSymbolOccurrenceID" });
            DropIndex("dbo.BatchOutputs", new[] { "BackfillTypeID" });
            DropIndex("dbo.BatchOutputs", new[] { "CriticalityID" });
            DropIndex("dbo.BatchOutputs", new[] { "PoleID" });
            DropTable("dbo.UnitTestBenchmarks");
            DropTable("dbo.StrengthReductionFactors");
            DropTable("dbo.SoilTypes");
            DropTable("dbo.Limits");
            DropTable("dbo.UserSoilLayers");
            DropTable("dbo.Projects");
            DropTable("dbo.Scenarios");
            DropTable("dbo.Outputs");
            DropTable("dbo.Inputs");
            DropTable("dbo.GroundSlopes");
            DropTable("dbo.SoilOccurrences");
            DropTable("dbo.SoilTypePrimaries");
            DropTable("dbo.SoilStrengthCodes");
            DropTable("dbo.SoilStrengths");
            DropTable("dbo.SoilLayers");
            DropTable("dbo.SoilDatas");
            DropTable("dbo.SoilSymbolOccurrences");
            DropTable("dbo.PoleTypes");
            DropTable("dbo.Poles");
            DropTable("dbo.Criticalities");
            DropTable("dbo.BatchOutputs");
            DropTable("dbo.BackfillTypes");
        }
    }
}
