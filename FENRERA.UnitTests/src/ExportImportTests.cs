/*
 * Round-trips projects through FormMain's private static ExportProjectToCsv and ImportFromFile,
 * which CallFormMain reaches by name. Each test saves a fresh three-input project with
 * CreateProjectWithThreeInputs and exports it into a per-test temporary folder that TestInitialize
 * creates and TestCleanup deletes. It then imports the file into another project, into the same
 * project, or into no project, and compares what the database holds afterwards. The helpers are
 * internal static so the other test classes build their projects the same way.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Reflection;
using FENRERA.DataContexts;
using FENRERA.Entities;
using FENRERA.Utilities;
using FENRERA_WinForms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    /// <summary>
    /// Project export to the V2 CSV and import back, through the program's own FormMain methods.
    /// </summary>
    [TestClass]
    public class ExportImportTests
    {
        /// <summary>
        /// Unique temporary folder for one test; every exported or hand-written CSV goes here.
        /// </summary>
        private string myFolder;

        [TestInitialize]
        public void CreateFolder()
        {
            // The Guid in "N" form (32 hex digits, no dashes) keeps parallel or repeated runs from
            // sharing a folder.
            myFolder = Path.Combine(Path.GetTempPath(), "FENRERA_ExportImport_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(myFolder);
        }

        [TestCleanup]
        public void DeleteFolder()
        {
            // Recursive delete, so the export and any edited copies go with the folder.
            Directory.Delete(myFolder, true);
        }

        /// <summary>
        /// Calls one of FormMain's private static methods.
        /// </summary>
        internal static object CallFormMain(string name, params object[] args)
        {
            // Only non-public static methods are searched, so a public or instance method of that
            // name yields null and the Invoke throws; the return value is boxed and callers cast
            // it, for example to bool.
            return typeof(FormMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>
        /// Saves a project with three pole inputs; the third uses two user soil layers.
        /// </summary>
        internal static Project CreateProjectWithThreeInputs(string name)
        {
            using (var db = new FENRERA_DB())
            {
                // The first SaveChanges gives the project its Id before the inputs below reference
                // it.
                var project = new Project { Name = name, DateCreated = DateTime.Now };
                db.Projects.Add(project);
                db.SaveChanges();
                // Takes the first soil record that has at least one occurrence; First throws if
                // the database holds none.
                var soil = db.SoilDatas.Include(s => s.SoilSymbolOccurrences).First(s => s.SoilSymbolOccurrences.Count > 0);
                int occurrenceId = soil.SoilSymbolOccurrences.First().SoilOccurrenceID;
                double lat, lon;
                // P2 gets real coordinates converted from a UTM easting and northing, so latitude
                // and longitude take part in the round trip.
                Utilities.ConvertCoordinates_UTMtoLatLong(350123.4, 6412345.6, out lat, out lon);
                var inputs = new[]
                {
                    new Input { PoleName = "P1", PoleTypeID = 1, PoleID = 37, MinDistanceGroundlineToTop = 10.5, GroundSlope = 0, BackfillTypeID = 1, CriticalityID = 1, SoilDataID = soil.Id, SoilOccurrenceID = occurrenceId },
                    new Input { PoleName = "P2, corner", PoleTypeID = 1, PoleID = 38, MinDistanceGroundlineToTop = 11.2, DepthToWaterTable = 2.5, GroundSlope = 5, BackfillTypeID = 4, CriticalityID = 2, CheckUltimate = false, SoilDataID = soil.Id, SoilOccurrenceID = occurrenceId, Latitude = lat, Longtitude = lon },
                    new Input { PoleName = "P3", PoleTypeID = 1, PoleID = 37, MinDistanceGroundlineToTop = 9.8, GroundSlope = 0, BackfillTypeID = 2, CriticalityID = 3, SoilDataID = soil.Id, SoilOccurrenceID = occurrenceId, UseUserSoil = true }
                };
                foreach (var input in inputs)
                {
                    input.ProjectID = project.Id;
                    db.Inputs.Add(input);
                }
                // This save assigns the inputs their Ids, which the user soil layers below need
                // for InputID.
                db.SaveChanges();
                db.UserSoilLayers.Add(new UserSoilLayer { InputID = inputs[2].Id, LayerNum = 1, ThicknessM = 1.5, SoilTypePrimaryID = 1, SoilStrengthCodeID = 2 });
                db.UserSoilLayers.Add(new UserSoilLayer { InputID = inputs[2].Id, LayerNum = 2, ThicknessM = 3, SoilTypePrimaryID = 2, SoilStrengthCodeID = 3 });
                db.SaveChanges();
                // The context is disposed on return, so callers use only the project's scalar
                // values such as Id and Name.
                return project;
            }
        }

        private static List<Input> LoadInputs(FENRERA_DB db, int projectId)
        {
            // Ordered by Id, so originals and imported copies can be paired by index.
            return db.Inputs.Include(i => i.UserSoilLayers).Where(i => i.ProjectID == projectId).OrderBy(i => i.Id).ToList();
        }

        private string ExportedFile(Project project)
        {
            CallFormMain("ExportProjectToCsv", myFolder, project);
            // The test expects the export to be named after the project, with commas turned into
            // underscores, e.g. "A,B" gives "FENRERA Export - A_B.csv".
            return Path.Combine(myFolder, "FENRERA Export - " + project.Name.Replace(',', '_') + ".csv");
        }

        [TestMethod]
        public void ExportThenImport_GivesEqualInputs()
        {
            var source = CreateProjectWithThreeInputs("Round Trip Source");
            string file = ExportedFile(source);
            using (var db = new FENRERA_DB())
            {
                var target = new Project { Name = "Round Trip Target", DateCreated = DateTime.Now };
                db.Projects.Add(target);
                db.SaveChanges();
                // Import into a separate, empty project returns true when rows were added.
                Assert.IsTrue((bool)CallFormMain("ImportFromFile", db, file, target));

                var originals = LoadInputs(db, source.Id);
                var imported = LoadInputs(db, target.Id);
                Assert.AreEqual(3, imported.Count);
                for (int i = 0; i < originals.Count; i++)
                {
                    Assert.AreEqual(originals[i].PoleName, imported[i].PoleName);
                    // Uses Input's own Equals for the field-by-field check; the pole name is in
                    // the message to show which row failed.
                    Assert.IsTrue(originals[i].Equals(imported[i]), "input " + originals[i].PoleName);
                    // Layers are projected to their values without Ids so the comparison ignores
                    // the new keys.
                    var originalLayers = originals[i].UserSoilLayers.OrderBy(l => l.LayerNum).Select(l => new { l.LayerNum, l.ThicknessM, l.SoilTypePrimaryID, l.SoilStrengthCodeID }).ToList();
                    var importedLayers = imported[i].UserSoilLayers.OrderBy(l => l.LayerNum).Select(l => new { l.LayerNum, l.ThicknessM, l.SoilTypePrimaryID, l.SoilStrengthCodeID }).ToList();
                    CollectionAssert.AreEqual(originalLayers, importedLayers);
                }
                // Guards against the layer comparison passing only because both lists are empty.
                Assert.AreEqual(2, imported[2].UserSoilLayers.Count);
            }
        }

        [TestMethod]
        public void Import_SkipsKnownNamesAndErrorRows_RefusesOtherFiles()
        {
            var source = CreateProjectWithThreeInputs("Import Rules");
            string file = ExportedFile(source);
            using (var db = new FENRERA_DB())
            {
                // Importing into the very project that was exported makes every row a duplicate by
                // pole name.
                var project = db.Projects.Find(source.Id);
                // Every pole name is already in the project, so nothing is added.
                Assert.IsFalse((bool)CallFormMain("ImportFromFile", db, file, project));
                Assert.AreEqual(3, db.Inputs.Count(i => i.ProjectID == source.Id));

                // A row whose pole type is unknown is marked as an error by the parser and skipped.
                string[] lines = File.ReadAllLines(file);
                // lines[2] is the first data row, after two header lines; its pole name is
                // followed by the pole type, so this turns P1 into P9 with an unknown type.
                string badRow = lines[2].Replace("P1,Timber", "P9,NoSuchType");
                string withError = Path.Combine(myFolder, "error.csv");
                // Header lines, the bad P9 row, then a copy of P1 renamed P4: only P4 is new and
                // valid, so the import returns true.
                File.WriteAllLines(withError, new[] { lines[0], lines[1], badRow, lines[2].Replace("P1,", "P4,") });
                Assert.IsTrue((bool)CallFormMain("ImportFromFile", db, withError, project));
                // P9 is absent and P4 comes last, after the three existing inputs.
                CollectionAssert.AreEqual(new[] { "P1", "P2, corner", "P3", "P4" }, LoadInputs(db, source.Id).Select(i => i.PoleName).ToArray());

                // A file that is not a V2 export is refused.
                string other = Path.Combine(myFolder, "other.csv");
                // A header and five plain rows that do not follow the export layout must be
                // rejected.
                File.WriteAllText(other, "Name,Value\r\n" + string.Join("\r\n", Enumerable.Repeat("a pole,some value that is long enough", 5)));
                Assert.IsFalse((bool)CallFormMain("ImportFromFile", db, other, project));
            }
        }

        [TestMethod]
        public void ImportWithoutProject_CreatesTheNamedProject()
        {
            var source = CreateProjectWithThreeInputs("Restored Project");
            string file = ExportedFile(source);
            using (var db = new FENRERA_DB())
            {
                // Renaming the source frees the name, so Single below finds only the project that
                // the import creates.
                db.Projects.Find(source.Id).Name = "Restored Project (old)";
                db.SaveChanges();
                // With no target project, the import creates a project named after the one in the
                // file.
                Assert.IsTrue((bool)CallFormMain("ImportFromFile", db, file, null));
                var restored = db.Projects.Single(p => p.Name == "Restored Project");
                Assert.AreEqual(3, db.Inputs.Count(i => i.ProjectID == restored.Id));
            }
        }
    }
}
