/*
 * Adds two required boolean columns, Stay and Prestressed, to the Poles table.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddNewPoleFieldsStayAndPrestressed : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Poles", "Stay", c => c.Boolean(nullable: false));
            AddColumn("dbo.Poles", "Prestressed", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.Poles", "Prestressed");
            DropColumn("dbo.Poles", "Stay");
        }
    }
}
