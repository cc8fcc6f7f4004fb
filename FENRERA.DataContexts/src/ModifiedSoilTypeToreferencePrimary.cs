/*
 * Ties each dbo.SoilTypes row to a primary soil type through a required, indexed SoilTypePrimaryID
 * foreign key to dbo.SoilTypePrimaries(Id), and removes the table's Code column; Down reverses
 * both changes.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ModifiedSoilTypeToreferencePrimary : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SoilTypes", "SoilTypePrimaryID", c => c.Int(nullable: false));
            CreateIndex("dbo.SoilTypes", "SoilTypePrimaryID");
            AddForeignKey("dbo.SoilTypes", "SoilTypePrimaryID", "dbo.SoilTypePrimaries", "Id");
            DropColumn("dbo.SoilTypes", "Code");
        }
        
        public override void Down()
        {
            // Code returns as a nullable string with no values, since the values Up dropped are
            // gone.
            AddColumn("dbo.SoilTypes", "Code", c => c.String());
            DropForeignKey("dbo.SoilTypes", "SoilTypePrimaryID", "dbo.SoilTypePrimaries");
            DropIndex("dbo.SoilTypes", new[] { "SoilTypePrimaryID" });
            DropColumn("dbo.SoilTypes", "SoilTypePrimaryID");
        }
    }
}
