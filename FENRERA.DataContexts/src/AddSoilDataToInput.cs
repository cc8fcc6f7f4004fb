namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddSoilDataToInput : DbMigration, IMigrationMetadata
    {
        public AddSoilDataToInput()
        {
            Resources = new System.Resources.ResourceManager(typeof(AddSoilDataToInput));
        }
        
        public override void Up()
        {
            AddColumn("dbo.Inputs", "SoilDataID", c => c.Int());
            CreateIndex("dbo.Inputs", "SoilDataID");
            AddForeignKey("dbo.Inputs", "SoilDataID", "dbo.SoilDatas", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Inputs", "SoilDataID", "dbo.SoilDatas");
            DropIndex("dbo.Inputs", new[] { "SoilDataID" });
            DropColumn("dbo.Inputs", "SoilDataID");
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160644377_AddSoilDataToInput"; }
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
