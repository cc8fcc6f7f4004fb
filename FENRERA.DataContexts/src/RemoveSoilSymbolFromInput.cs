namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class RemoveSoilSymbolFromInput : DbMigration, IMigrationMetadata
    {
        public RemoveSoilSymbolFromInput()
        {
            Resources = new System.Resources.ResourceManager(typeof(RemoveSoilSymbolFromInput));
        }
        
        public override void Up()
        {
            DropColumn("dbo.Inputs", "SoilSymbol");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Inputs", "SoilSymbol", c => c.String());
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160649089_RemoveSoilSymbolFromInput"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
