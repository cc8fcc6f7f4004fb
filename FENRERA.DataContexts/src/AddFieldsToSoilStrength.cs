namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddFieldsToSoilStrength : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddFieldsToSoilStrength));
        
        string IMigrationMetadata.Id
        {
            get { return "201805280108373_AddFieldsToSoilStrength"; }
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
            AddColumn("dbo.SoilStrengths", "SptBlowCount", c => c.Int(nullable: false));
            AddColumn("dbo.SoilStrengths", "Cohesion", c => c.Double(nullable: false));
            AddColumn("dbo.SoilStrengths", "FrictionAngle", c => c.Double(nullable: false));
            AddColumn("dbo.SoilStrengths", "Density", c => c.Double(nullable: false));
            AddColumn("dbo.SoilStrengths", "Eps50", c => c.Double(nullable: false));
            AddColumn("dbo.SoilStrengths", "SoilType2", c => c.Int(nullable: false));
            AddColumn("dbo.SoilStrengths", "InitialStiffness", c => c.Int(nullable: false));
            AddColumn("dbo.SoilStrengths", "InitialStiffnessSubmerged", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SoilStrengths", "InitialStiffnessSubmerged");
            DropColumn("dbo.SoilStrengths", "InitialStiffness");
            DropColumn("dbo.SoilStrengths", "SoilType2");
            DropColumn("dbo.SoilStrengths", "Eps50");
            DropColumn("dbo.SoilStrengths", "Density");
            DropColumn("dbo.SoilStrengths", "FrictionAngle");
            DropColumn("dbo.SoilStrengths", "Cohesion");
            DropColumn("dbo.SoilStrengths", "SptBlowCount");
        }
    }
}
