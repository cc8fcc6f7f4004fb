namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddKmlFieldToSoilDatas : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddKmlFieldToSoilDatas));
        
        string IMigrationMetadata.Id
        {
            get { return "201802200130536_AddKmlFieldToSoilDatas"; }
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
            AddColumn("dbo.SoilDatas", "kml", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.SoilDatas", "kml");
        }
    }
}
