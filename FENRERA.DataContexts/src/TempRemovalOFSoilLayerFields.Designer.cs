namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TempRemovalOFSoilLayerFields : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TempRemovalOFSoilLayerFields));
        
        string IMigrationMetadata.Id
        {
            get { return "201805220554313_TempRemovalOFSoilLayerFields"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
