namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddPoleAndPoleType1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddPoleAndPoleType1));
        
        string IMigrationMetadata.Id
        {
            get { return "201803290523004_AddPoleAndPoleType1"; }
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
            CreateTable(
                "dbo.Poles",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PoleTypeID = c.Int(nullable: false),
                        ElTop = c.Double(nullable: false),
                        Gl = c.Int(nullable: false),
                        Pl = c.Int(nullable: false),
                        Cl = c.Int(nullable: false),
                        DmlSection = c.Int(nullable: false),
                        DmlSectionUncracked = c.Int(nullable: false),
                        DpSection = c.Int(nullable: false),
                        DpSectionUncracked = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.PoleTypes", t => t.PoleTypeID, cascadeDelete: true)
                .Index(t => t.PoleTypeID);
            
            CreateTable(
                "dbo.PoleTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        L = c.Int(nullable: false),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Poles", "PoleTypeID", "dbo.PoleTypes");
            DropIndex("dbo.Poles", new[] { "PoleTypeID" });
            DropTable("dbo.PoleTypes");
            DropTable("dbo.Poles");
        }
    }
}
