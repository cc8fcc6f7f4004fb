using System;
using System.Linq;
using FENRERA.Entities;
using FENRERA.DataContexts;
using System.Data.Entity;

namespace FENRERA.Calculator
{
    /// <summary>
    /// This is a copy of FORTRAN code developed and tested at WELVANO as part of FACTS Research project. It has been translated from FORTRAN to C++ and
    /// then to C# as used here.
    /// </summary>
    public class FenreraCalculator
    {
        public static bool USE_LARGE_POLE_INCREMENTS = false;
        public CalcIO CalcIO { get; set; }

        /// <summary>
        /// Max allowable depth for calculating layer heights
        /// </summary>
        public const double MAX_LAYER_DEPTH = 40;

        /// <summary>
        /// FENRERA CALCULATOR VERSION - iterate this if changes are made to the calculator that give potentially different results.
        /// </summary>
        public static int FENRERA_CALCULATOR_VERSION = 9;

        public FenreraCalculator(CalcIO calcIO)
        {
            CalcIO = calcIO;
            // The static flag is read once here, so changing it later does not affect calculators
            // that already exist.
            CalcIO.UseLargePoleIncrements = USE_LARGE_POLE_INCREMENTS;
            myBatchCalcPoleType = null;
            myBatchModeOverwriteExisting = false;
        }

        public FenreraCalculator(CalcIO calcIO, bool useLargeIncrements)
        {
            CalcIO = calcIO;
            CalcIO.UseLargePoleIncrements = useLargeIncrements;
            myBatchCalcPoleType = null;
            myBatchModeOverwriteExisting = false;
        }

        /// <summary>
        /// This constructor leaves CalcIO unset, so Initialise and DoCalc depend on it; an instance
        /// built here is for PerformBatchProcess only.
        /// </summary>
        public FenreraCalculator(PoleType poleType, bool overwriteExisting)
        {
            myBatchCalcPoleType = poleType;
            myBatchModeOverwriteExisting = overwriteExisting;
        }

        private PoleType myBatchCalcPoleType;
        private bool myBatchModeOverwriteExisting;

        public void Initialise()
        {
            CalcIO.Initialise();
        }

        /// <summary>
        /// Performs FENRERA calculations and populates output database with results
        /// </summary>
        public Output DoCalc(Guid? userID = null)
        {
            return CalcIO.PYIterate(userID);
        }

        /// <summary>
        /// Performs a batch pole CDL Process run across available poles ranges in the database and writes all results to it.
        /// </summary>
        public int PerformBatchProcess(IProgress<int> progress, IProgress<int> total)
        {
            var timer = System.Diagnostics.Stopwatch.StartNew();
            int calculationCount = 0;

            // Without a batch pole type nothing is calculated, no progress or total is reported,
            // and only the elapsed time is returned.
            if (myBatchCalcPoleType != null)
            {
                var fenreraDB = new FENRERA_DB();
                var backfillTypes = fenreraDB.BackfillTypes.ToList();
                var soilSymbolOccurrences = fenreraDB.SoilSymbolOccurrences.ToList();
                var criticalities = fenreraDB.Criticalitys.ToList();
                var poles = fenreraDB.Poles.Include(p => p.PoleType).Where(p => p.PoleTypeID == myBatchCalcPoleType.Id).ToList();

                // One run per combination, e.g. 3 backfills * 10 soil occurrences * 2
                // criticalities * 5 poles = 300. If any list is empty this is 0 and the loops
                // never reach the division below.
                int runsCount = backfillTypes.Count * soilSymbolOccurrences.Count * criticalities.Count * poles.Count;

                // The total is reported before any progress value, so a receiver can size its
                // display first.
                total.Report(runsCount);

                int percentComplete = 0;
                foreach (var sso in soilSymbolOccurrences)
                {
                    foreach (var backFillType in backfillTypes)
                    {
                        foreach (var crticality in criticalities)
                        {
                            // A fresh context for each soil/backfill/criticality group keeps the
                            // tracked entities limited to that group's poles, and their changes
                            // are saved together once the group finishes.
                            var db = new FENRERA_DB();
                            int inputCountCheck = 0;
                            foreach (var pole in poles)
                            {
                                calculationCount++;

                                // Truncated percentage, e.g. 150 of 300 gives 50. Reporting only
                                // on change keeps progress to at most 100 reports however many
                                // runs there are.
                                int newPercentComplete = (int)((double)calculationCount / (double)runsCount * 100.0);
                                if (newPercentComplete != percentComplete)
                                {
                                    //update process
                                    progress.Report(newPercentComplete);
                                    percentComplete = newPercentComplete;
                                }
                                var input = new Input();
                                input.BackfillTypeID = backFillType.Id;
                                input.BackfillType = backFillType;

                                input.SoilDataID = sso.SoilDataID; //from input
                                input.SoilOccurrenceID = sso.SoilOccurrenceID;
                                input.SoilSymbolOccurrence = sso;

                                input.CriticalityID = crticality.Id;
                                input.PoleID = pole.Id;
                                input.Pole = pole;
                                input.PoleTypeID = myBatchCalcPoleType.Id;
                                input.PoleType = myBatchCalcPoleType;

                                input.MinDistanceGroundlineToTop = 1.0; //Default
                                input.DepthToWaterTable = null;

                                input.CheckUltimate = true;//Use always true for batch calcs as long term assessment may be used to assess LGPs vs other equipment. Don't really need to differentiate here as the entire database of options
                                                           //is being calculated. 

                                //Check if output already exists and only create new if required.
                                bool outputExists = false;
                                // A stored result is identified by pole, backfill type, soil
                                // symbol occurrence and criticality. Each pole appears once per
                                // group, so a result added but not yet saved in this context is
                                // never looked up again.
                                BatchOutput outExisting = db.BatchOutputs
                                    .Where(b => b.Pole.Id == pole.Id && b.BackfillTypeID == backFillType.Id && b.SoilSymbolOccurrenceID == sso.Id && b.CriticalityID == crticality.Id)
                                    .FirstOrDefault();

                                if (outExisting != null)
                                {
                                    outputExists = true;
                                }

                                // Existing results are skipped unless overwrite was requested.
                                // Skipped combinations still count towards progress.
                                if (outputExists == false || myBatchModeOverwriteExisting == true)
                                {
                                    SoilSymbolOccurrence sds;
                                    input.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(input, db, out sds);

                                    CalcIO calc = new CalcIO(input, db);
                                    // Batch runs always use large pole increments, whatever
                                    // USE_LARGE_POLE_INCREMENTS or the constructor argument says.
                                    calc.UseLargePoleIncrements = true;
                                    calc.Initialise();
                                    BatchOutput thisOutputData = calc.PYIterateBatch();

                                    // Updating the tracked entity keeps its identity, so
                                    // overwriting never adds a duplicate row.
                                    if (outputExists == true)
                                    {
                                        //update existing data
                                        outExisting.Update(thisOutputData);
                                    }
                                    else
                                    {
                                        //new entry
                                        db.BatchOutputs.Add(thisOutputData);
                                    }

                                    inputCountCheck++;
                                }
                            }

                            // SaveChanges is only called when at least one result was added or
                            // updated in this group.
                            if (inputCountCheck > 0)
                            {
                                db.SaveChanges();
                            }

                            // Dropping the context and forcing a collection frees each group's
                            // tracked entities before the next group starts.
                            db = null;
                            GC.Collect();
                        }
                    }
                }
            }

            timer.Stop();
            // Returns whole seconds, truncated, so a run shorter than one second gives 0.
            return (int)(timer.ElapsedMilliseconds / 1000);
        }

    }

}
