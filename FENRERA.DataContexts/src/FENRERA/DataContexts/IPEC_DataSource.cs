/*
 * Exposes one IQueryable per FENRERA entity set behind an interface, so code that reads data
 * depends on this contract rather than on a concrete context. Callers can chain Where or Select
 * onto a property, and no query runs until the result is enumerated.
 */
using FENRERA.Entities;
using System.Linq;

namespace FENRERA.DataContexts
{
    /// <summary>
    /// Read-only view of the FENRERA data: one query per table.
    /// </summary>
    public interface IPEC_DataSource
    {
        IQueryable<SoilData> SoilDatas { get; }
        IQueryable<PoleType> PoleTypes { get; }
        IQueryable<Pole> Poles { get; }
        IQueryable<Scenario> Scenarios { get; }
        IQueryable<StrengthReductionFactor> StrengthReductionFactors { get; }
        IQueryable<Project> Projects { get; }
        IQueryable<BackfillType> BackfillTypes { get; }
        IQueryable<Input> Inputs { get; }
        IQueryable<SoilOccurrence> SoilOccurrences { get; }
        IQueryable<SoilType> SoilTypes { get; }
        IQueryable<SoilStrength> SoilStrengths { get; }
        IQueryable<SoilStrengthCode> SoilStrengthCodes { get; }
        IQueryable<SoilTypePrimary> SoilTypePrimarys { get; }
        IQueryable<SoilSymbolOccurrence> SoilSymbolOccurrences { get; }
        IQueryable<SoilLayer> SoilLayers { get; }
        IQueryable<Limit> Limits { get; }
        /// <summary>
        /// Criticalitys and SoilTypePrimarys keep these spellings; renaming a property breaks every
        /// implementation and every caller.
        /// </summary>
        IQueryable<Criticality> Criticalitys { get; }
        IQueryable<Output> Outputs { get; }
        IQueryable<GroundSlope> GroundSlopes { get; }
        IQueryable<BatchOutput> BatchOutputs { get; }
        IQueryable<UnitTestBenchmark> UnitTestBenchmarks { get; }
        IQueryable<UserSoilLayer> UserSoilLayers { get; }
        IQueryable<StandardConstruction> StandardConstructions { get; }
    }
}
