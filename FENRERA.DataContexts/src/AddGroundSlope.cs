/*
 * Creates the GroundSlopes table with an integer primary key and a required name. Down drops the
 * table.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddGroundSlope : DbMigration
    {
        public override void Up()
        {
            // Id is an identity column, so the database assigns each key. Name is non-nullable, so
            // every insert must supply it.
            CreateTable(
                "dbo.GroundSlopes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.GroundSlopes");
        }
    }
}
