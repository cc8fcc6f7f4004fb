/*
 * Entity Framework 6 context over the application's local database file. It opens the file named
 * by DataInformation.DataFilePath and exposes one DbSet per entity. It also re-exposes each set as
 * an IQueryable through IPEC_DataSource. It never creates or migrates the database, so the file
 * and its tables must already exist. Proxies are switched off, so related rows arrive only through
 * explicit Include calls, as FENRERA_DB_Access uses them.
 */
using FENRERA.Entities;
using System.Data.Entity;
using System.Linq;

namespace FENRERA.DataContexts
{
    public class FENRERA_DB : DbContext, IPEC_DataSource
    {
        /// <summary>
        /// The argument contains '=', so Entity Framework treats it as a connection string rather
        /// than a name to look up, and builds the connection through the default connection factory
        /// set in MyConfiguration. DataFilePath is read on every construction, so any change to it
        /// must happen before the context is created.
        /// </summary>
        public FENRERA_DB()
            : base("Data Source=" + DataInformation.DataFilePath)
        {
            // Without proxies there is no lazy loading: a navigation property stays empty unless
            // the query includes it.
            Configuration.ProxyCreationEnabled = false;
            // A null initializer means Entity Framework neither creates the database nor checks
            // the model against it. A schema mismatch therefore surfaces only when a query touches
            // the affected table or column.
            Database.SetInitializer<FENRERA_DB>(null);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Marks Input as required on UserSoilLayer, matching the non-null, cascading InputID
            // key that the Initial migration creates for that table.
            modelBuilder.Entity<UserSoilLayer>().HasRequired(a => a.Input);
        }

        /// <summary>
        /// Entity Framework assigns these public sets when the context is constructed; callers use
        /// them for queries as well as Add and Remove.
        /// </summary>
        public DbSet<SoilData> SoilDatas { get; set; }
        public DbSet<PoleType> PoleTypes { get; set; }
        public DbSet<Pole> Poles { get; set; }
        public DbSet<Scenario> Scenarios { get; set; }
        public DbSet<StrengthReductionFactor> StrengthReductionFactors { get; set; }
        public DbSet<Project> Projects { get; set; }
        public DbSet<BackfillType> BackfillTypes { get; set; }
        public DbSet<Input> Inputs { get; set; }
        public DbSet<SoilOccurrence> SoilOccurrences { get; set; }
        public DbSet<SoilType> SoilTypes { get; set; }
        public DbSet<SoilStrength> SoilStrengths { get; set; }
        public DbSet<SoilStrengthCode> SoilStrengthCodes { get; set; }
        public DbSet<SoilTypePrimary> SoilTypePrimarys { get; set; }
        public DbSet<SoilSymbolOccurrence> SoilSymbolOccurrences { get; set; }
        public DbSet<SoilLayer> SoilLayers { get; set; }
        public DbSet<Limit> Limits { get; set; }
        public DbSet<Criticality> Criticalitys { get; set; }
        public DbSet<Output> Outputs { get; set; }
        public DbSet<GroundSlope> GroundSlopes { get; set; }
        public DbSet<BatchOutput> BatchOutputs { get; set; }
        public DbSet<UnitTestBenchmark> UnitTestBenchmarks { get; set; }
        public DbSet<UserSoilLayer> UserSoilLayers { get; set; }
        public DbSet<StandardConstruction> StandardConstructions { get; set; }


        /// <summary>
        /// The explicit implementations return the same DbSet instances typed as IQueryable. Code
        /// holding only an IPEC_DataSource can compose queries but gets no Add or Remove through
        /// that type. Entities it loads are still tracked by this context unless AsNoTracking is
        /// used.
        /// </summary>
        IQueryable<SoilData> IPEC_DataSource.SoilDatas
        {
            get { return SoilDatas; }
        }

        IQueryable<PoleType> IPEC_DataSource.PoleTypes
        {
            get { return PoleTypes; }
        }
        IQueryable<Pole> IPEC_DataSource.Poles
        {
            get { return Poles; }
        }
        IQueryable<Scenario> IPEC_DataSource.Scenarios
        {
            get { return Scenarios; }
        }
        IQueryable<StrengthReductionFactor> IPEC_DataSource.StrengthReductionFactors
        {
            get { return StrengthReductionFactors; }
        }
        IQueryable<Project> IPEC_DataSource.Projects
        {
            get { return Projects; }
        }
        IQueryable<BackfillType> IPEC_DataSource.BackfillTypes
        {
            get { return BackfillTypes; }
        }
        IQueryable<Input> IPEC_DataSource.Inputs
        {
            get { return Inputs; }
        }
        IQueryable<SoilOccurrence> IPEC_DataSource.SoilOccurrences
        {
            get { return SoilOccurrences; }
        }
        IQueryable<SoilType> IPEC_DataSource.SoilTypes
        {
            get { return SoilTypes; }
        }
        IQueryable<SoilStrength> IPEC_DataSource.SoilStrengths
        {
            get { return SoilStrengths; }
        }
        IQueryable<SoilStrengthCode> IPEC_DataSource.SoilStrengthCodes
        {
            get { return SoilStrengthCodes; }
        }
        IQueryable<SoilTypePrimary> IPEC_DataSource.SoilTypePrimarys
        {
            get { return SoilTypePrimarys; }
        }
        IQueryable<SoilSymbolOccurrence> IPEC_DataSource.SoilSymbolOccurrences
        {
            get { return SoilSymbolOccurrences; }
        }
        IQueryable<SoilLayer> IPEC_DataSource.SoilLayers
        {
            get { return SoilLayers; }
        }
        IQueryable<Limit> IPEC_DataSource.Limits
        {
            get { return Limits; }
        }
        IQueryable<Criticality> IPEC_DataSource.Criticalitys
        {
            get { return Criticalitys; }
        }
        IQueryable<Output> IPEC_DataSource.Outputs
        {
            get { return Outputs; }
        }
        IQueryable<GroundSlope> IPEC_DataSource.GroundSlopes
        {
            get { return GroundSlopes; }
        }
        IQueryable<BatchOutput> IPEC_DataSource.BatchOutputs
        {
            get { return BatchOutputs; }
        }
        IQueryable<UnitTestBenchmark> IPEC_DataSource.UnitTestBenchmarks
        {
            get { return UnitTestBenchmarks; }
        }
        IQueryable<UserSoilLayer> IPEC_DataSource.UserSoilLayers
        {
            get { return UserSoilLayers; }
        }
        IQueryable<StandardConstruction> IPEC_DataSource.StandardConstructions
        {
            get { return StandardConstructions; }
        }
    }
}
