namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddLatLongToInput : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddLatLongToInput));
        
        string IMigrationMetadata.Id
        {
            get { return "201806050007344_AddLatLongToInput"; }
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
            AddColumn("dbo.Inputs", "Latitude", c => c.Double());
            AddColumn("dbo.Inputs", "Longtitude", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Inputs", "Longtitude");
            DropColumn("dbo.Inputs", "Latitude");
        }
    }
}
