/*
 * Adds an optional PoleName string to Inputs. With no arguments, c.String() makes a nullable
 * column of unbounded length.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPoleNameFieldToInput : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Inputs", "PoleName", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Inputs", "PoleName");
        }
    }
}
