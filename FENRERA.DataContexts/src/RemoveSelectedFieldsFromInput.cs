namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class RemoveSelectedFieldsFromInput : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RemoveSelectedFieldsFromInput));
        
        string IMigrationMetadata.Id
        {
            get { return "201806050024508_RemoveSelectedFieldsFromInput"; }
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
            DropColumn("dbo.Inputs", "AxialForce");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Inputs", "AxialForce", c => c.Double(nullable: false));
        }
    }
}
