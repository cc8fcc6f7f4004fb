/*
 * Creates the dbo.Criticalities and dbo.Limits tables, where each limit may point at one
 * criticality, and removes both tables on downgrade.
 */
namespace FENRERA.DataContexts.FenreraMigrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Utilities;
    using System.Linq;
    using System.Resources;
    
    public sealed partial class AddLimitAndCriticality : DbMigration
    {
        public override void Up()
        {
            // Criticalities is created first because the foreign key declared on Limits refers to
            // it. Id is an identity column, so the database assigns its value.
            CreateTable(
                "dbo.Criticalities",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FenreraKey = c.Int(nullable: false),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // All six cost figures are non-null doubles, so every limit row must carry each of
            // them. Criticality_Id is nullable, so a limit may have no criticality, and the column
            // is indexed for the join.
            CreateTable(
                "dbo.Limits",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FenreraKey = c.Int(nullable: false),
                        PayOut = c.Double(nullable: false),
                        Interest = c.Double(nullable: false),
                        ImawizVOC = c.Double(nullable: false),
                        CustomTax = c.Double(nullable: false),
                        CustomCost = c.Double(nullable: false),
                        OtherCost = c.Double(nullable: false),
                        Criticality_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Criticalities", t => t.Criticality_Id)
                .Index(t => t.Criticality_Id);
            
        }
        
        public override void Down()
        {
            // The constraint and the index go before Limits, and Limits goes before Criticalities,
            // which cannot be dropped while a foreign key still refers to it.
            DropForeignKey("dbo.Limits", "Criticality_Id", "dbo.Criticalities");
            DropIndex("dbo.Limits", new[] { "Criticality_Id" });
            DropTable("dbo.Limits");
            DropTable("dbo.Criticalities");
        }
    }
}
