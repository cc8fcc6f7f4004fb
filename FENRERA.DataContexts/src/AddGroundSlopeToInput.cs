namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddGroundSlopeToInput : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddGroundSlopeToInput));
        
        string IMigrationMetadata.Id
        {
            get { return "201805310352376_AddGroundSlopeToInput"; }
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
            AddColumn("dbo.Inputs", "GroundSlope", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Inputs", "GroundSlope");
        }
    }
}
