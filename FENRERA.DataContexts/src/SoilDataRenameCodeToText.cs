namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class SoilDataRenameCodeToText : DbMigration, IMigrationMetadata
    {
        public SoilDataRenameCodeToText()
        {
            Resources = new System.Resources.ResourceManager(typeof(SoilDataRenameCodeToText));
        }
        
        public override void Up()
        {
            DropColumn("dbo.SoilDatas", "code");
            AddColumn("dbo.SoilDatas", "Name", c => c.String(nullable: false, maxLength: 128));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SoilDatas", "Name");
            AddColumn("dbo.SoilDatas", "code", c => c.String(nullable: false, maxLength: 128));
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160625028_SoilDataRenameCodeToText"; }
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
