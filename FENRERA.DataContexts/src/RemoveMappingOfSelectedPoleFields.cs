namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RemoveMappingOfSelectedPoleFields : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RemoveMappingOfSelectedPoleFields));
        
        string IMigrationMetadata.Id
        {
            get { return "201804050239492_RemoveMappingOfSelectedPoleFields"; }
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
            DropColumn("dbo.Poles", "ElGroundlineUncracked");
            DropColumn("dbo.Poles", "ElButtUncracked");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Poles", "ElButtUncracked", c => c.Int(nullable: false));
            AddColumn("dbo.Poles", "ElGroundlineUncracked", c => c.Int(nullable: false));
        }
    }
}
