using Microsoft.VisualStudio.TestTools.UnitTesting;
using FENRERA.DataContexts;
using FENRERA.Entities;
using System.Collections.Generic;
using System.Linq;

namespace UnitTests
{
    /// <summary>
    /// The soil profile rules the calculator rests on, and the case-insensitive name lookups the
    /// batch import makes, run against the sample database.
    /// </summary>
    [TestClass]
    public class DataAccessTests
    {
        /// <summary>
        /// Builds the survey profile of soil "cg" (50, 150 and 300 cm layers) for a water table
        /// depth; null means no water table.
        /// </summary>
        private static List<SoilLayer> GetCgLayers(FENRERA_DB db, double? waterTableDepth)
        {
            Input input = new Input();
            input.SoilDataID = db.SoilDatas.First(s => s.Name == "cg").Id;
            input.SoilOccurrenceID = db.SoilOccurrences.First(o => o.Name == "Generally").Id;
            SoilSymbolOccurrence sso;
            return FENRERA_DB_Access.GetSoilLayersForInput(input, db, out sso, waterTableDepth);
        }

        [TestMethod]
        public void SoilLayers_BaseDepthsAccumulateAndLastLayerReaches40m()
        {
            using (FENRERA_DB db = new FENRERA_DB())
            {
                List<SoilLayer> layers = GetCgLayers(db, null);

                CollectionAssert.AreEqual(new double[] { 0.5, 2.0, 40 }, layers.Select(l => l.BaseDepth).ToArray());
                CollectionAssert.AreEqual(new int[] { 1, 2, 3 }, layers.Select(l => l.LayerNum).ToArray());
            }
        }

        [TestMethod]
        public void SoilLayers_WaterTableSplitsTheLayerItFallsIn()
        {
            using (FENRERA_DB db = new FENRERA_DB())
            {
                List<SoilLayer> layers = GetCgLayers(db, 1.0);

                // The 0.5-2.0 m layer is split at 1.0 m into two layers of the same soil, and
                // the layers are numbered again from the top.
                CollectionAssert.AreEqual(new double[] { 0.5, 1.0, 2.0, 40 }, layers.Select(l => l.BaseDepth).ToArray());
                CollectionAssert.AreEqual(new int[] { 50, 100 }, layers.Skip(1).Take(2).Select(l => l.ThicknessCM).ToArray());
                CollectionAssert.AreEqual(new int[] { 1, 2, 3, 4 }, layers.Select(l => l.LayerNum).ToArray());
                Assert.AreEqual(layers[1].SoilStrengthID, layers[2].SoilStrengthID);
                // In the deepest layer the split is measured from its own base (5 m), not 40 m.
                CollectionAssert.AreEqual(new int[] { 100, 200 }, GetCgLayers(db, 3.0).Skip(2).Select(l => l.ThicknessCM).ToArray());
            }
        }

        [TestMethod]
        public void SoilLayers_WaterTableBelow40mLeavesTheProfileAlone()
        {
            using (FENRERA_DB db = new FENRERA_DB())
            {
                Assert.AreEqual(3, GetCgLayers(db, 41).Count);
            }
        }

        [TestMethod]
        public void NameLookups_IgnoreCaseAsTheBatchImportExpects()
        {
            using (FENRERA_DB db = new FENRERA_DB())
            {
                // The import compares with string.Compare(a, b, true), which Entity Framework
                // turns into a plain equality; the names must still match in any case.
                Assert.IsNotNull(db.PoleTypes.Where(p => string.Compare(p.Name, "TIMBER", true) == 0).FirstOrDefault());
                Assert.IsNotNull(db.BackfillTypes.Where(b => string.Compare(b.Name, "native excavation", true) == 0).FirstOrDefault());
                Assert.IsNotNull(db.SoilDatas.Where(s => string.Compare(s.Name, "BH", true) == 0).FirstOrDefault());
            }
        }
    }
}
