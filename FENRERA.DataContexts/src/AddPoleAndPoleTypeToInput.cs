namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddPoleAndPoleTypeToInput : DbMigration, IMigrationMetadata
    {
        public AddPoleAndPoleTypeToInput()
        {
            Resources = new System.Resources.ResourceManager(typeof(AddPoleAndPoleTypeToInput));
        }
        
        public override void Up()
        {
            AddColumn("dbo.Inputs", "PoleTypeID", c => c.Int());
            AddColumn("dbo.Inputs", "PoleID", c => c.Int());
            CreateIndex("dbo.Inputs", "PoleTypeID");
            CreateIndex("dbo.Inputs", "PoleID");
            AddForeignKey("dbo.Inputs", "PoleID", "dbo.Poles", "Id");
            AddForeignKey("dbo.Inputs", "PoleTypeID", "dbo.PoleTypes", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Inputs", "PoleTypeID", "dbo.PoleTypes");
            DropForeignKey("dbo.Inputs", "PoleID", "dbo.Poles");
            DropIndex("dbo.Inputs", new[] { "PoleID" });
            DropIndex("dbo.Inputs", new[] { "PoleTypeID" });
            DropColumn("dbo.Inputs", "PoleID");
            DropColumn("dbo.Inputs", "PoleTypeID");
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160314043_AddPoleAndPoleTypeToInput"; }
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
