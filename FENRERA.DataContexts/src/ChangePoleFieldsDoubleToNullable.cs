/*
 * Makes the Latitude and Longtitude columns of the Projects table accept nulls, while keeping them
 * as doubles.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangePoleFieldsDoubleToNullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Projects", "Latitude", c => c.Double());
            AlterColumn("dbo.Projects", "Longtitude", c => c.Double());
        }
        
        public override void Down()
        {
            // Turning the columns back to not nullable fails on SQL Server if any project row
            // still holds a null in them.
            AlterColumn("dbo.Projects", "Longtitude", c => c.Double(nullable: false));
            AlterColumn("dbo.Projects", "Latitude", c => c.Double(nullable: false));
        }
    }
}
