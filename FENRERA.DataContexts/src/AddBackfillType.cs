namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddBackfillType : DbMigration, IMigrationMetadata
    {
        public AddBackfillType()
        {
            Resources = new System.Resources.ResourceManager(typeof(AddBackfillType));
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.BackfillTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.Int(nullable: false),
                        Text = c.String(),
                    })
                .PrimaryKey(t => t.Id);
        }
        
        public override void Down()
        {
            DropTable("dbo.BackfillTypes");
        }

        private readonly System.Resources.ResourceManager Resources;
        
        string IMigrationMetadata.Id
        {
            get { return "201805160303236_AddBackfillType"; }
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
