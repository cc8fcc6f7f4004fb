namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class SoilDataModsAddIdRemoveTxt : DbMigration, IMigrationMetadata
    {
        public SoilDataModsAddIdRemoveTxt()
        {
            Resources = new System.Resources.ResourceManager(typeof(SoilDataModsAddIdRemoveTxt));
        }
        
        public override void Up()
        {
            DropPrimaryKey("dbo.SoilDatas");
            AddColumn("dbo.SoilDatas", "Id", c => c.Int(nullable: false, identity: true));
            AlterColumn("dbo.SoilDatas", "code", c => c.String());
            AddPrimaryKey("dbo.SoilDatas", "Id");
            DropColumn("dbo.SoilDatas", "txt");
        }
        
        public override void Down()
        {
            AddColumn("dbo.SoilDatas", "txt", c => c.String());
            DropPrimaryKey("dbo.SoilDatas");
            AlterColumn("dbo.SoilDatas", "code", c => c.String(nullable: false, maxLength: 128));
            DropColumn("dbo.SoilDatas", "Id");
            AddPrimaryKey("dbo.SoilDatas", "code");
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160621004_SoilDataModsAddIdRemoveTxt"; }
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
