/*
 * Creates the dbo.SoilStrengths and dbo.SoilTypes tables, each keyed by a database-generated
 * identity Id with nullable Code and Name strings, and Down drops both.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedSoilTypeAndSoilStrength : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.SoilStrengths",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // No key links the two tables here, so the order of the two creates is free.
            CreateTable(
                "dbo.SoilTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Tables are dropped in the reverse of creation order, and foreign keys that other
            // migrations add to them must be dropped before this runs.
            DropTable("dbo.SoilTypes");
            DropTable("dbo.SoilStrengths");
        }
    }
}
