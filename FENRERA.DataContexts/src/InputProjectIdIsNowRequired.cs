namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class InputProjectIdIsNowRequired : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InputProjectIdIsNowRequired));
        
        string IMigrationMetadata.Id
        {
            get { return "201805310627288_InputProjectIdIsNowRequired"; }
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
            DropForeignKey("dbo.Inputs", "ProjectID", "dbo.Projects");
            DropIndex("dbo.Inputs", new[] { "ProjectID" });
            AlterColumn("dbo.Inputs", "ProjectID", c => c.Int(nullable: false));
            CreateIndex("dbo.Inputs", "ProjectID");
            AddForeignKey("dbo.Inputs", "ProjectID", "dbo.Projects", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Inputs", "ProjectID", "dbo.Projects");
            DropIndex("dbo.Inputs", new[] { "ProjectID" });
            AlterColumn("dbo.Inputs", "ProjectID", c => c.Int());
            CreateIndex("dbo.Inputs", "ProjectID");
            AddForeignKey("dbo.Inputs", "ProjectID", "dbo.Projects", "Id", cascadeDelete: false);
        }
    }
}
