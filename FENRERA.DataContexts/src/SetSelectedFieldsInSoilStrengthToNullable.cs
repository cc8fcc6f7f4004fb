namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class SetSelectedFieldsInSoilStrengthToNullable : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SetSelectedFieldsInSoilStrengthToNullable));
        
        string IMigrationMetadata.Id
        {
            get { return "201805280133431_SetSelectedFieldsInSoilStrengthToNullable"; }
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
            AlterColumn("dbo.SoilStrengths", "SptBlowCount", c => c.Int());
            AlterColumn("dbo.SoilStrengths", "Cohesion", c => c.Double());
            AlterColumn("dbo.SoilStrengths", "FrictionAngle", c => c.Double());
            AlterColumn("dbo.SoilStrengths", "Eps50", c => c.Double());
            AlterColumn("dbo.SoilStrengths", "InitialStiffnessSubmerged", c => c.Int());
        }
        
        public override void Down()
        {
            AlterColumn("dbo.SoilStrengths", "InitialStiffnessSubmerged", c => c.Int(nullable: false));
            AlterColumn("dbo.SoilStrengths", "Eps50", c => c.Double(nullable: false));
            AlterColumn("dbo.SoilStrengths", "FrictionAngle", c => c.Double(nullable: false));
            AlterColumn("dbo.SoilStrengths", "Cohesion", c => c.Double(nullable: false));
            AlterColumn("dbo.SoilStrengths", "SptBlowCount", c => c.Int(nullable: false));
        }
    }
}
