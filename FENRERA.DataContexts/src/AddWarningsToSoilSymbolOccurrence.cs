namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddWarningsToSoilSymbolOccurrence : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddWarningsToSoilSymbolOccurrence));
        
        string IMigrationMetadata.Id
        {
            get { return "201805300034138_AddWarningsToSoilSymbolOccurrence"; }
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
            AddColumn("dbo.SoilSymbolOccurrences", "Warnings", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.SoilSymbolOccurrences", "Warnings");
        }
    }
}
