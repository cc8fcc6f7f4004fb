namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddLAyerNumToSoilLayer : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddLAyerNumToSoilLayer));
        
        string IMigrationMetadata.Id
        {
            get { return "201805280446279_AddLAyerNumToSoilLayer"; }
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
            AddColumn("dbo.SoilLayers", "LayerNum", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SoilLayers", "LayerNum");
        }
    }
}
