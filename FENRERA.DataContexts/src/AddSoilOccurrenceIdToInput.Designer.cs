namespace FENRERA.DataContexts.FenreraMigrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddSoilOccurrenceIdToInput : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddSoilOccurrenceIdToInput));
        
        string IMigrationMetadata.Id
        {
            get { return "201805170642160_AddSoilOccurrenceIdToInput"; }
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
