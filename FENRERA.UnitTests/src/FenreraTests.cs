/*
 * Runs the pole embedment calculator over a fixed set of numbered scenarios and checks each result
 * against benchmark rows stored in the database. GetScenarioInput turns a scenario number into
 * hard-coded values, resolves soil, occurrence, pole, pole type, criticality, soil layers and
 * backfill type through the shared FENRERA_DB context, and returns null unless the main lookups
 * succeed. TestScenario then fetches two benchmarks for that number and the current calculator
 * version, one for small increments and one for large. CalculateAndCompare runs a fresh calculator
 * per increment mode and asserts depth, pole designation, rotations and deflections within fixed
 * tolerances.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using FENRERA.Calculator;
using FENRERA.DataContexts;
using FENRERA.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace UnitTests
{
    /// <summary>
    /// MSTest class whose public test methods each delegate to TestScenario with a scenario number,
    /// so adding a scenario needs a case label, a test method and two benchmark rows.
    /// </summary>
    [TestClass]
    public class FenreraTests
    {
        // test variables
        private const double POLE_DELTA = 0.01;
        /// <summary>
        /// Absolute tolerance for rotation and deflection results; POLE_DELTA above is the wider
        /// tolerance applied only to embedment depth.
        /// </summary>
        private const double RESULT_DELTA = 0.0001;

        /// <summary>
        /// One context serves every lookup in this instance, so the Input, its navigation entities
        /// and the Output's RequiredPole all come from the same context.
        /// </summary>
        private FENRERA_DB myDb = new FENRERA_DB();
        /// <summary>
        /// Exposes the same context as myDb; TestScenario queries benchmarks through it while the
        /// other methods use the field directly.
        /// </summary>
        public FENRERA_DB DB
        {
            get { return myDb; }
        }

        #region Test Harness

        /// <summary>
        /// Each number here must equal a case label in GetScenarioInput and a UnitTestNumber in the
        /// benchmark table, or the test fails.
        /// </summary>
        [TestMethod]
        public void TestScenario_1() => TestScenario(1);
        [TestMethod]
        public void TestScenario_2() => TestScenario(2);
        [TestMethod]
        public void TestScenario_3() => TestScenario(3);
        [TestMethod]
        public void TestScenario_4() => TestScenario(4);
        [TestMethod]
        public void TestScenario_5() => TestScenario(5);
        [TestMethod]
        public void TestScenario_6() => TestScenario(6);
        [TestMethod]
        public void TestScenario_7() => TestScenario(7);
        [TestMethod]
        public void TestScenario_8() => TestScenario(8);
        [TestMethod]
        public void TestScenario_9() => TestScenario(9);
        [TestMethod]
        public void TestScenario_10() => TestScenario(10);
        [TestMethod]
        public void TestScenario_11() => TestScenario(11);
        [TestMethod]
        public void TestScenario_12() => TestScenario(12);
        [TestMethod]
        public void TestScenario_13() => TestScenario(13);
        [TestMethod]
        public void TestScenario_14() => TestScenario(14);
        [TestMethod]
        public void TestScenario_15() => TestScenario(15);
        /// <summary>
        /// Scenario numbers need not be consecutive; 110 to 112 are just further case labels and
        /// benchmark keys.
        /// </summary>
        [TestMethod]
        public void TestScenario_110() => TestScenario(110);
        [TestMethod]
        public void TestScenario_111() => TestScenario(111);
        [TestMethod]
        public void TestScenario_112() => TestScenario(112);

        #endregion Test Harness

        #region Test Methods

        /// <summary>
        /// Builds a fully populated Input for a scenario, or returns null when the soil,
        /// occurrence, pole, pole type or criticality cannot be found. Fields are set in stages:
        /// the raw IDs and numbers first, then entity IDs and navigation objects once each lookup
        /// succeeds.
        /// </summary>
        public Input GetScenarioInput(int scenarioNumber)
        {
            // these are all manually entered so can't account for typos

            Input ipt = new Input();
            // Defaults that stay in place when the scenario number matches no case label.
            int poleID = 0;
            int poleTypeID = 0;
            int backfillTypeID = 0;
            double minDistanceGLtoTop = 0;
            double depthToWaterTable = 0;
            double groundSlope = 0;
            string soilSymbol = "";
            string soilOccurence = "";
            bool checkUltimate = true;
            string criticality = "";

            #region Huge Case statement

            // There is no default branch, so an unknown number skips straight to the lookups with
            // the defaults above.
            switch (scenarioNumber)
            {
                // Each case sets the same ten values; soil symbol and occurrence are later matched
                // by Name, and criticality by its Name string, so spelling must match the database
                // rows exactly.
                case 1:
                    poleID = 45;
                    poleTypeID = 1;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 10;
                    depthToWaterTable = 41;
                    groundSlope = 10;
                    soilSymbol = "bh";
                    soilOccurence = "Upper Slopes & Crests";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 2:
                    poleID = 80;
                    poleTypeID = 2;
                    backfillTypeID = 1;
                    minDistanceGLtoTop = 8.7;
                    depthToWaterTable = 1.5;
                    groundSlope = 5;
                    soilSymbol = "cg";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "2";
                    break;

                case 3:
                    poleID = 173;
                    poleTypeID = 3;
                    backfillTypeID = 2;
                    minDistanceGLtoTop = 11.5;
                    depthToWaterTable = 41;
                    groundSlope = 0;
                    soilSymbol = "gh";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "3";
                    break;

                case 4:
                    poleID = 243;
                    poleTypeID = 4;
                    backfillTypeID = 3;
                    minDistanceGLtoTop = 6.0;
                    depthToWaterTable = 1.0;
                    groundSlope = 10;
                    soilSymbol = "hu";
                    soilOccurence = "Upstream of Maitland";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 5:
                    poleID = 56;
                    poleTypeID = 1;
                    backfillTypeID = 2;
                    minDistanceGLtoTop = 13;
                    depthToWaterTable = 41;
                    groundSlope = 5;
                    soilSymbol = "me";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "2";
                    break;

                case 6:
                    poleID = 104;
                    poleTypeID = 2;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 15;
                    depthToWaterTable = 1;
                    groundSlope = 0;
                    soilSymbol = "pr";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "3";
                    break;

                case 7:
                    poleID = 197;
                    poleTypeID = 3;
                    backfillTypeID = 1;
                    minDistanceGLtoTop = 17;
                    depthToWaterTable = 41;
                    groundSlope = 5;
                    soilSymbol = "sl";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 8:
                    poleID = 258;
                    poleTypeID = 4;
                    backfillTypeID = 2;
                    minDistanceGLtoTop = 15.5;
                    depthToWaterTable = 1;
                    groundSlope = 10;
                    soilSymbol = "ya";
                    soilOccurence = "Lower Tracts";
                    checkUltimate = true;
                    criticality = "2";
                    break;

                case 9:
                    poleID = 166;
                    poleTypeID = 2;
                    backfillTypeID = 3;
                    minDistanceGLtoTop = 30;
                    depthToWaterTable = 41;
                    groundSlope = 0;
                    soilSymbol = "waz";
                    soilOccurence = "Well Drained";
                    checkUltimate = true;
                    criticality = "3";
                    break;

                case 10:
                    poleID = 37;
                    poleTypeID = 1;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 6;
                    depthToWaterTable = 1.5;
                    groundSlope = 0;
                    soilSymbol = "bh";
                    soilOccurence = "Upper Slopes & Crests";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 11:
                    poleID = 84;
                    poleTypeID = 2;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 8;
                    depthToWaterTable = 1.5;
                    groundSlope = 0;
                    soilSymbol = "cg";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 12:
                    poleID = 171;
                    poleTypeID = 3;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 8;
                    depthToWaterTable = 1.5;
                    groundSlope = 0;
                    soilSymbol = "gh";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 13:
                    poleID = 243;
                    poleTypeID = 4;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 6;
                    depthToWaterTable = 41;
                    groundSlope = 0;
                    soilSymbol = "hu";
                    soilOccurence = "Upstream of Maitland";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                // Same pole, pole type, backfill and soil as scenario 1, but with 8 instead of 10
                // for the groundline distance, no slope and a water table depth of 1.5, so the two
                // isolate the effect of those inputs.
                case 14:
                    poleID = 45;
                    poleTypeID = 1;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 8;
                    depthToWaterTable = 1.5;
                    groundSlope = 0;
                    soilSymbol = "bh";
                    soilOccurence = "Upper Slopes & Crests";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 15:
                    poleID = 80;
                    poleTypeID = 2;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 7.0;
                    depthToWaterTable = 1.5;
                    groundSlope = 0;
                    soilSymbol = "cg";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 110:
                    poleID = 63;
                    poleTypeID = 1;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 13;
                    depthToWaterTable = 2;
                    groundSlope = 10;
                    soilSymbol = "ww";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "1";
                    break;

                case 111:
                    poleID = 166;
                    poleTypeID = 2;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 10;
                    depthToWaterTable = 41;
                    groundSlope = 0;
                    soilSymbol = "hn";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "3";
                    break;

                case 112:
                    poleID = 59;
                    poleTypeID = 1;
                    backfillTypeID = 4;
                    minDistanceGLtoTop = 10;
                    depthToWaterTable = 41;
                    groundSlope = 0;
                    soilSymbol = "hn";
                    soilOccurence = "Generally";
                    checkUltimate = true;
                    criticality = "3";
                    break;
            }

            #endregion Huge Case statement

            // Becomes true only at the innermost step, after soil, occurrence, pole, pole type and
            // criticality have all been resolved.
            bool validData = false;

            // set the input object variables.
            ipt.PoleID = poleID;
            ipt.PoleTypeID = poleTypeID;
            ipt.BackfillTypeID = backfillTypeID;
            ipt.MinDistanceGroundlineToTop = minDistanceGLtoTop;
            ipt.DepthToWaterTable = depthToWaterTable;
            ipt.GroundSlope = groundSlope;
            ipt.CheckUltimate = checkUltimate;

            // get soil for specified soil symbol and soil occurrence
            SoilData sd = myDb.SoilDatas
                .Include(s => s.SoilSymbolOccurrences)
                .Include(s => s.SoilSymbolOccurrences.Select(o => o.SoilOccurrence))
                .FirstOrDefault(s => (s.Name == soilSymbol));

            // get soil occurrence
            SoilOccurrence so = null;
            // The query above eager-loads each SoilSymbolOccurrence with its SoilOccurrence, so
            // the Name comparison below runs over loaded objects.
            if (sd != null)
            {
                if (sd.SoilSymbolOccurrences != null)
                    so = sd.SoilSymbolOccurrences.Where(s => (s.SoilOccurrence.Name == soilOccurence)).FirstOrDefault().SoilOccurrence;

                // The soil IDs are assigned only once both soil and occurrence are known.
                if (so != null)
                {
                    // set soil data and soil occurrence IDs
                    ipt.SoilDataID = sd.Id;
                    // GetSoilLayersForInput receives ipt later, so these IDs must be set before
                    // that call.
                    ipt.SoilOccurrenceID = so.Id;

                    // get Pole
                    ipt.Pole = myDb.Poles.Find(ipt.PoleID);

                    // get PoleType
                    ipt.PoleType = myDb.PoleTypes.Find(ipt.PoleTypeID);

                    // check pole actually exists...
                    if (ipt.Pole != null && ipt.PoleType != null)
                    {
                        // load criticalities
                        List<Criticality> criticalities = myDb.Criticalitys.ToList();

                        // get criticality
                        Criticality crit = myDb.Criticalitys.Where(c => (c.Name == criticality)).FirstOrDefault();

                        // set criticality
                        if (crit != null)
                        {
                            // Both the ID and the entity are set so the calculator can use either.
                            ipt.CriticalityID = crit.Id;
                            ipt.Criticality = crit;

                            // get soil layers
                            SoilSymbolOccurrence soilSymbolOccurrence;
                            // Called only after soil IDs, pole, pole type and criticality are on
                            // ipt; the water table depth is passed separately as a parameter.
                            ipt.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(ipt, myDb, out soilSymbolOccurrence, ipt.DepthToWaterTable);

                            // get backfill Type
                            ipt.BackfillType = myDb.BackfillTypes.Find(ipt.BackfillTypeID);

                            // The backfill lookup result is not checked before this flag is set,
                            // so validity depends only on the earlier lookups.
                            validData = true;
                        }
                    }
                }
            }

            // did the input data create a valid input object, or not...
            if (!validData)
                ipt = null;

            // Null tells TestScenario to fail with the invalid-input message.
            return ipt;
        }

        /// <summary>
        /// Runs one scenario end to end: both benchmark rows must exist for the current
        /// FENRERA_CALCULATOR_VERSION, so changing that constant needs new benchmark rows for every
        /// scenario. RequiredPole is included so its Designation can be compared.
        /// </summary>
        private void TestScenario(int unitTestNumber)
        {
            // first, get Input object for this scenario...
            Input ipt = GetScenarioInput(unitTestNumber);

            // exists?
            if (ipt != null)
            {
                // get ut bench mark for SMALL increments
                UnitTestBenchmark utb1 = DB.UnitTestBenchmarks.Include(u => u.RequiredPole)
                    .Where(u => (!u.UseLargeIncrements && u.CalculatorVersion == FenreraCalculator.FENRERA_CALCULATOR_VERSION && u.UnitTestNumber == unitTestNumber)).FirstOrDefault();

                // get ut bench mark for LARGE increments
                UnitTestBenchmark utb2 = DB.UnitTestBenchmarks.Include(u => u.RequiredPole)
                    .Where(u => (u.UseLargeIncrements && u.CalculatorVersion == FenreraCalculator.FENRERA_CALCULATOR_VERSION && u.UnitTestNumber == unitTestNumber)).FirstOrDefault();

                // Missing benchmarks fail before any calculation runs; the small-increment row is
                // checked first, so a scenario missing both reports only the small one.
                if (utb1 == null)
                    Assert.Fail("Could not retrieve SMALL Inc UTB for Unit Test " + unitTestNumber.ToString());
                else if (utb2 == null)
                    Assert.Fail("Could not retrieve LARGE Inc UTB for Unit Test " + unitTestNumber.ToString());
                else
                {
                    // test calculator
                    CalculateAndCompare(ipt, utb1, false);
                    // Small increments run first; since Assert throws, a small-increment mismatch
                    // stops the large-increment run.
                    CalculateAndCompare(ipt, utb2, true);
                }
            }
            else
                Assert.Fail("Could not retrieve valid INPUT object");
        }

        /// <summary>
        /// Compares one calculator run with one benchmark. The Value calls on the serviceability
        /// and permanent results, and on the ultimate results when CheckUltimate is set, require
        /// those values to be present in both benchmark and output.
        /// </summary>
        private void CalculateAndCompare(Input input, UnitTestBenchmark utb, bool useLargeIncrements)
        {
            // run calculator
            FenreraCalculator calc = new FenreraCalculator(new CalcIO(input, false), useLargeIncrements);
            // Initialise is called on each new calculator before DoCalc; a new calculator and
            // CalcIO are built per call, so the two increment modes do not share calculator state.
            calc.Initialise();
            Output output = calc.DoCalc();
            // The output carries only RequiredPoleID, so the pole entity is fetched here to
            // compare its Designation with the benchmark's included RequiredPole.
            output.RequiredPole = myDb.Poles.Find(output.RequiredPoleID);
            // Suffix appended to every assertion message so a failure shows which increment mode
            // produced it.
            string msgStr = useLargeIncrements ? " (large inc)" : "(small inc)";

            // test results
            Assert.AreEqual(utb.RequiredEmbedmentDepth, output.RequiredEmbedmentDepth, POLE_DELTA, "Minimum Embedment Depth Incorrect" + msgStr);
            // Designation is compared exactly with no tolerance, so the chosen pole must match the
            // benchmark pole's designation.
            Assert.AreEqual(utb.RequiredPole.Designation, output.RequiredPole.Designation, "Required Pole Incorrect" + msgStr);
            // Every scenario above sets CheckUltimate true, so these scenarios always take the
            // first branch.
            if (input.CheckUltimate)
            {
                // A benchmark value of 0.0125 passes for outputs from 0.0124 to 0.0126, since
                // RESULT_DELTA is 0.0001; for embedment depth POLE_DELTA lets 2.50 match anything
                // from 2.49 to 2.51.
                Assert.AreEqual(utb.Ultimate_GL_RotationResult.Value, output.Ultimate_GL_RotationResult.Value, RESULT_DELTA, "Ultimate Rotation incorrect" + msgStr);
                Assert.AreEqual(utb.Ultimate_GL_DeflectionResult.Value, output.Ultimate_GL_DeflectionResult.Value, RESULT_DELTA, "Ultimate Deflection incorrect" + msgStr);
            }
            else
            {
                // When ultimate checks are off, the calculator is expected to leave both ultimate
                // results null rather than zero.
                Assert.AreEqual(null, output.Ultimate_GL_RotationResult, "Ultimate Rotation should be null");
                Assert.AreEqual(null, output.Ultimate_GL_DeflectionResult, "Ultimate Deflection should be null");
            }
            // Serviceability and permanent results are checked in every run, whatever
            // CheckUltimate is.
            Assert.AreEqual(utb.Serv_GL_RotationResult.Value, output.Serv_GL_RotationResult.Value, RESULT_DELTA, "Serviceability Rotation incorrect" + msgStr);
            Assert.AreEqual(utb.Serv_GL_DeflectionResult.Value, output.Serv_GL_DeflectionResult.Value, RESULT_DELTA, "Serviceability Deflection incorrect" + msgStr);
            Assert.AreEqual(utb.Perm_GL_RotationResult.Value, output.Perm_GL_RotationResult.Value, RESULT_DELTA, "Permanent Rotation incorrect" + msgStr);
            Assert.AreEqual(utb.Perm_GL_DeflectionResult.Value, output.Perm_GL_DeflectionResult.Value, RESULT_DELTA, "Permanent Deflection incorrect" + msgStr);
        }

        #endregion Test Methods
    }
}
