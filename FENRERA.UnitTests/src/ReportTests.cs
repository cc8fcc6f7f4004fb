/*
 * Checks batch calculation, the report and the certification export on projects made by
 * ExportImportTests.CreateProjectWithThreeInputs. BatchCalculate and the certification test load
 * FormMain's project tree on the project's id, then call the menu handler while a DialogAnswerer
 * answers and records the message boxes. CreateCalculatedProject leaves one input changed after
 * calculation, so the report tests see two inputs with results and one without. Settings and
 * temporary files that a test changes are put back or deleted before it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using FENRERA.DataContexts;
using FENRERA.Entities;
using FENRERA.Utilities;
using FENRERA_WinForms;
using FENRERA_WinForms.Forms;
using FENRERA_WinForms.Report;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using PdfSharp.Pdf.IO;

namespace UnitTests
{
    /// <summary>
    /// Batch calculation, the project report (view and PDF) and the certification export, through
    /// FormMain's handlers and the report form.
    /// </summary>
    [TestClass]
    public class ReportTests
    {
        /// <summary>
        /// Runs the batch calculation handler on the project, answering its questions with Yes, and
        /// returns the texts of the message boxes it showed.
        /// </summary>
        private static List<string> BatchCalculate(Project project)
        {
            var main = new FormMain();
            // The tree is loaded with the project's id before the handler runs, so the batch acts
            // on that project.
            DialogTests.Call(main, "LoadProjectsTree", null, project.Id, null, false, false);
            using (var answerer = new DialogAnswerer(DialogResult.Yes))
            {
                DialogTests.Call(main, "batchCalculationToolStripMenuItem_Click", null, EventArgs.Empty);
                // The recorded messages are read before the answerer is disposed.
                return answerer.Messages;
            }
        }

        /// <summary>
        /// A project whose first two inputs have valid results and whose third was changed after
        /// the calculation.
        /// </summary>
        private static Project CreateCalculatedProject(string name)
        {
            var project = ExportImportTests.CreateProjectWithThreeInputs(name);
            BatchCalculate(project);
            using (var db = new FENRERA_DB())
            {
                // Skip(2) picks the third input by Id; changing its height after calculation
                // leaves it without a current result.
                db.Inputs.Where(i => i.ProjectID == project.Id).OrderBy(i => i.Id).Skip(2).First().MinDistanceGroundlineToTop += 1;
                db.SaveChanges();
            }
            return project;
        }

        [TestMethod]
        public void BatchCalculation_StoresAnOutputPerInput_LeavesReferenceSoilUnchanged()
        {
            var project = ExportImportTests.CreateProjectWithThreeInputs("Batch");
            string ReferenceLayers()
            {
                using (var db = new FENRERA_DB())
                {
                    // Each reference layer is recorded as Id, LayerNum and ThicknessCM, e.g.
                    // "5,1,150", so any change to the reference soil alters the string.
                    return string.Join(";", db.SoilLayers.OrderBy(l => l.Id).Select(l => l.Id + "," + l.LayerNum + "," + l.ThicknessCM).ToList());
                }
            }
            string before = ReferenceLayers();
            BatchCalculate(project);
            using (var db = new FENRERA_DB())
            {
                var inputIds = db.Inputs.Where(i => i.ProjectID == project.Id).Select(i => i.Id).ToList();
                // One Output per input: three in all, including the input that uses user soil.
                Assert.AreEqual(3, db.Outputs.Count(o => inputIds.Contains(o.InputID.Value)));
            }
            Assert.AreEqual(before, ReferenceLayers());
            // The project's CSV carries each input's required pole, the user soil input's too.
            var rows = new FenreraExport(project).DoExport().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Skip(2);
            // The required pole is the third field from the end: for a row ending "...,T14/6,x,y",
            // Reverse then Skip(2) gives T14/6.
            Assert.AreEqual(3, rows.Count(r => r.Split(',').Reverse().Skip(2).First() != ""));

            // An input that was saved but cannot be calculated (user soil without layers) stops
            // the batch with a message.
            var failing = ExportImportTests.CreateProjectWithThreeInputs("Batch Fails");
            using (var db = new FENRERA_DB())
            {
                // Removing the layers leaves the user soil input with none, so its calculation
                // fails.
                db.UserSoilLayers.RemoveRange(db.UserSoilLayers.Where(l => l.Input.ProjectID == failing.Id));
                db.SaveChanges();
            }
            StringAssert.StartsWith(BatchCalculate(failing).Last(), "Batch Calc did not complete.");
        }

        [TestMethod]
        public void Report_ViewAndPdfHoldEveryInput()
        {
            var project = CreateCalculatedProject("Report");
            ReportData data;
            using (var db = new FENRERA_DB())
            {
                data = ReportData.CreateReportData(db, project);
            }
            // Only the two inputs still valid after the change carry both an output and a main
            // image.
            Assert.AreEqual(2, data.ReportDataEntries.Count(e => e.Output != null && e.ImageMain != null));

            var view = new FormReport(data);
            view.Show();
            // The view shows three pages, one per input.
            Assert.AreEqual(3, DialogTests.Field<Panel>(view, "panelPages").Controls.OfType<PictureBox>().Count());
            view.Close();

            string pdf = Path.Combine(Path.GetTempPath(), "FENRERA_Report_" + Guid.NewGuid().ToString("N") + ".pdf");
            new FormReport(data).RenderReportAsPdf(pdf);
            // The PDF also has three pages, one per input.
            Assert.AreEqual(3, PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount);
            File.Delete(pdf);
        }

        [TestMethod]
        public void CertificationExport_ZipsPdfAndCsv_RefusesEmptyProject()
        {
            var project = CreateCalculatedProject("Certified");
            var settings = DialogTests.Settings();
            object oldFolder = settings["DefaultExportLocation"];
            string folder = Path.Combine(Path.GetTempPath(), "FENRERA_Certification_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The export goes to a temporary folder; the old setting and the folder are restored
            // and removed in finally, even if an assert fails.
            settings["DefaultExportLocation"] = folder;
            try
            {
                var main = new FormMain();
                DialogTests.Call(main, "LoadProjectsTree", null, project.Id, null, false, false);
                using (var answerer = new DialogAnswerer(DialogResult.OK))
                {
                    DialogTests.Call(main, "certificationExportToolStripMenuItem_Click", null, EventArgs.Empty);
                    // A single success message is the only dialog shown.
                    StringAssert.StartsWith(answerer.Messages.Single(), "The Certification Export has been successfully saved");
                }
                using (var zip = ZipFile.OpenRead(Path.Combine(folder, "FENRERA Export - Certified.zip")))
                {
                    // The zip holds exactly the CSV and the PDF, named after the project.
                    CollectionAssert.AreEquivalent(new[] { "FENRERA Export - Certified.csv", "FENRERA Export - Certified.pdf" }, zip.Entries.Select(e => e.FullName).ToArray());
                }

                Project empty;
                using (var db = new FENRERA_DB())
                {
                    // Add returns the entity, and SaveChanges gives it the Id used below.
                    empty = db.Projects.Add(new Project { Name = "Empty", DateCreated = DateTime.Now });
                    db.SaveChanges();
                }
                DialogTests.Call(main, "LoadProjectsTree", null, empty.Id, null, false, false);
                using (var answerer = new DialogAnswerer(DialogResult.OK))
                {
                    DialogTests.Call(main, "certificationExportToolStripMenuItem_Click", null, EventArgs.Empty);
                    // A project with no inputs produces only this message and no export.
                    CollectionAssert.AreEqual(new[] { "No pole inputs detected to export." }, answerer.Messages);
                }
            }
            finally
            {
                settings["DefaultExportLocation"] = oldFolder;
                Directory.Delete(folder, true);
            }
        }
    }
}
