/*
 * An Entity Framework 6 migration that adds seven double columns to the dbo.Outputs table and
 * removes them again on rollback. Up adds the columns and Down drops the same set in reverse
 * order, which puts the schema back as it was before.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddLimitsToOutput : DbMigration
    {
        /// <summary>
        /// c.Double() is called without a nullable argument, so each column is created nullable and
        /// existing rows need no default value.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.Outputs", "Ultimate_GL_DeflectionLimit", c => c.Double());
            AddColumn("dbo.Outputs", "Ultimate_GL_RotationLimit", c => c.Double());
            AddColumn("dbo.Outputs", "Serv_GL_DeflectionLimit", c => c.Double());
            AddColumn("dbo.Outputs", "Serv_GL_RotationLimit", c => c.Double());
            AddColumn("dbo.Outputs", "Perm_GL_DeflectionLimit", c => c.Double());
            AddColumn("dbo.Outputs", "Perm_GL_RotationLimit", c => c.Double());
            AddColumn("dbo.Outputs", "BendingMoment", c => c.Double());
        }
        
        /// <summary>
        /// Down must name exactly the columns that Up adds. Any values stored in them are lost when
        /// the migration is rolled back.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Outputs", "BendingMoment");
            DropColumn("dbo.Outputs", "Perm_GL_RotationLimit");
            DropColumn("dbo.Outputs", "Perm_GL_DeflectionLimit");
            DropColumn("dbo.Outputs", "Serv_GL_RotationLimit");
            DropColumn("dbo.Outputs", "Serv_GL_DeflectionLimit");
            DropColumn("dbo.Outputs", "Ultimate_GL_RotationLimit");
            DropColumn("dbo.Outputs", "Ultimate_GL_DeflectionLimit");
        }
    }
}
