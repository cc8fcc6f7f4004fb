namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddBackfillTypeToInput : DbMigration, IMigrationMetadata
    {
        public AddBackfillTypeToInput()
        {
            Resources = new System.Resources.ResourceManager(typeof(AddBackfillTypeToInput));
        }
        
        public override void Up()
        {
            AddColumn("dbo.Inputs", "BackfillTypeID", c => c.Int());
            CreateIndex("dbo.Inputs", "BackfillTypeID");
            AddForeignKey("dbo.Inputs", "BackfillTypeID", "dbo.BackfillTypes", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Inputs", "BackfillTypeID", "dbo.BackfillTypes");
            DropIndex("dbo.Inputs", new[] { "BackfillTypeID" });
            DropColumn("dbo.Inputs", "BackfillTypeID");
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160307326_AddBackfillTypeToInput"; }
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
