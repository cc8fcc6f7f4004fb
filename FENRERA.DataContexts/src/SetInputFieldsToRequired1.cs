namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class SetInputFieldsToRequired1 : DbMigration, IMigrationMetadata
    {
        public SetInputFieldsToRequired1()
        {
            Resources = new System.Resources.ResourceManager(typeof(SetInputFieldsToRequired1));
        }
        
        public override void Up()
        {
            DropForeignKey("dbo.Inputs", "PoleTypeID", "dbo.PoleTypes");
            DropIndex("dbo.Inputs", new[] { "PoleTypeID" });
            AlterColumn("dbo.Inputs", "PoleTypeID", c => c.Int(nullable: false));
            CreateIndex("dbo.Inputs", "PoleTypeID");
            AddForeignKey("dbo.Inputs", "PoleTypeID", "dbo.PoleTypes", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Inputs", "PoleTypeID", "dbo.PoleTypes");
            DropIndex("dbo.Inputs", new[] { "PoleTypeID" });
            AlterColumn("dbo.Inputs", "PoleTypeID", c => c.Int());
            CreateIndex("dbo.Inputs", "PoleTypeID");
            AddForeignKey("dbo.Inputs", "PoleTypeID", "dbo.PoleTypes", "Id");
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160446336_SetInputFieldsToRequired1"; }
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
