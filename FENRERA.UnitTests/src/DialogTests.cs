/*
 * Drives the WinForms dialogs from MSTest by calling their private event handlers through
 * reflection, then checks controls, database rows, settings and files. A handler that opens a
 * modal box would block the test, so it runs inside a DialogAnswerer, whose timer closes the box
 * with a chosen answer and records its text. The tests use the real database, the archive and
 * deleted directories and the user settings, so each one picks unique names or restores what it
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FENRERA.DataContexts;
using FENRERA.Entities;
using FENRERA_WinForms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    /// <summary>
    /// Answers the message boxes and folder dialogs a handler opens: while it lives, a timer closes
    /// each modal dialog with the given answer and records the message box texts.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        /// <summary>
        /// This is the Windows Forms timer, which ticks on the UI thread. It keeps ticking while
        /// MessageBox.Show or ShowDialog blocks, because the modal loop still pumps messages.
        /// </summary>
        private Timer myTimer = new Timer { Interval = 50 };
        private DialogResult myAnswer;

        public List<string> Messages { get; } = new List<string>();

        public DialogAnswerer(DialogResult answer)
        {
            myAnswer = answer;
            myTimer.Tick += AnswerOpenDialogs;
            myTimer.Start();
        }

        private void AnswerOpenDialogs(object sender, EventArgs e)
        {
            // The list is copied first because closing a form removes it from
            // Application.OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                string type = form.GetType().Name;
                if (type.Contains("MessageBox"))
                {
                    // msgbox_text is read as a private field. When the form has no such field, its
                    // caption in form.Text is recorded instead.
                    var text = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(f => f.Name == "msgbox_text");
                    Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    // Setting DialogResult on a modal form closes it, and the blocked call returns
                    // that value.
                    form.DialogResult = myAnswer;
                }
                else if (form.Modal)
                {
                    // A folder dialog: its OK button takes the folder it opened in.
                    var ok = Buttons(form).FirstOrDefault(b => b.DialogResult == DialogResult.OK || b.Text.Replace("&", "") == "OK");
                    // The OK button is found by its DialogResult or by the label OK with its &
                    // shortcut mark removed. A dialog with no such button stays open and is tried
                    // again on the next tick, 50 ms later.
                    if (ok != null)
                        ok.PerformClick();
                }
            }
        }

        private static IEnumerable<Button> Buttons(Control parent)
        {
            // Yields the parent's own buttons first, then recurses into every child control, so
            // buttons inside panels are found. The sequence is lazy, so FirstOrDefault stops at
            // the first match.
            return parent.Controls.OfType<Button>().Concat(parent.Controls.Cast<Control>().SelectMany(Buttons));
        }

        public void Dispose()
        {
            // Disposing the timer stops the ticks, but Messages stays readable afterwards.
            myTimer.Dispose();
        }
    }

    /// <summary>
    /// The program's dialogs (project, settings, about, revision history, user soil layers) and
    /// the main menu jobs that only ask for confirmation (delete project, reset database).
    /// </summary>
    [TestClass]
    public class DialogTests
    {
        /// <summary>
        /// Finds only non-public instance methods: a public or missing name gives null and then a
        /// NullReferenceException. An exception thrown by the handler arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        internal static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        internal static T Field<T>(object target, string name)
        {
            // Without FlattenHierarchy, GetField sees only fields declared on the object's own
            // runtime type, so a private field of a base class is not found and the call throws.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// The program's user settings (its Settings class is internal).
        /// </summary>
        internal static ApplicationSettingsBase Settings()
        {
            // The Settings type is looked up by name in FormMain's assembly, and its static
            // Default property is read with a null target.
            return (ApplicationSettingsBase)typeof(FormMain).Assembly.GetType("FENRERA_WinForms.Properties.Settings").GetProperty("Default").GetValue(null);
        }

        [TestMethod]
        public void ProjectDialog_CreatesThenRenames_RefusesEmptyName()
        {
            int id;
            using (var db = new FENRERA_DB())
            {
                var form = new FormProject(null, db);
                // Saving with the name box empty must produce exactly this one message and create
                // no project.
                using (var answerer = new DialogAnswerer(DialogResult.OK))
                {
                    Call(form, "buttonSave_Click", null, EventArgs.Empty);
                    CollectionAssert.AreEqual(new[] { "Please enter a project name." }, answerer.Messages);
                }
                Assert.IsNull(form.MyProject);
                Field<TextBox>(form, "textBoxName").Text = "Dialog Project";
                // No answerer is active from here on, so these saves must open no dialog, or the
                // test would block.
                Call(form, "buttonSave_Click", null, EventArgs.Empty);
                Assert.AreEqual(DialogResult.OK, form.DialogResult);
                id = form.MyProject.Id;
            }
            Project detached;
            using (var db = new FENRERA_DB())
            {
                // A separate context loads the project, so the next form gets an object that the
                // context it saves with does not track.
                detached = db.Projects.Include(p => p.Inputs).Single(p => p.Id == id);
                Assert.IsNotNull(detached.DateCreated);
            }
            using (var db = new FENRERA_DB())
            {
                var form = new FormProject(detached, db);
                Field<TextBox>(form, "textBoxName").Text = "Dialog Project Renamed";
                Call(form, "buttonSave_Click", null, EventArgs.Empty);
            }
            using (var db = new FENRERA_DB())
            {
                Assert.AreEqual("Dialog Project Renamed", db.Projects.Find(id).Name);
            }
        }

        [TestMethod]
        public void SettingsDialog_SavesUserNameAndExportFolder()
        {
            var settings = Settings();
            // These values are stored in the user's settings, so they are captured here and
            // written back in finally even if an assertion fails.
            object oldUser = settings["UserName"], oldFolder = settings["DefaultExportLocation"];
            try
            {
                var form = new FormSettings();
                Field<TextBox>(form, "textBoxUserName").Text = "A. Tester";
                Field<TextBox>(form, "textBoxExportLocation").Text = Path.GetTempPath();
                Call(form, "buttonSave_Click", null, EventArgs.Empty);
                // Reload rereads the stored settings, so the assertions check what was saved
                // rather than what is still in memory.
                settings.Reload();
                Assert.AreEqual("A. Tester", settings["UserName"]);
                Assert.AreEqual(Path.GetTempPath(), settings["DefaultExportLocation"]);
                Assert.AreEqual("A. Tester", Field<TextBox>(new FormSettings(), "textBoxUserName").Text);
            }
            finally
            {
                settings["UserName"] = oldUser;
                settings["DefaultExportLocation"] = oldFolder;
                settings.Save();
            }
        }

        [TestMethod]
        public void AboutAndRevisionHistory_ShowNameVersionAndHistory()
        {
            var about = new FormAboutBox();
            Assert.AreEqual("FENRERA", Field<Label>(about, "labelProductName").Text);
            Assert.AreEqual("Version " + typeof(FormMain).Assembly.GetName().Version, Field<Label>(about, "labelVersion").Text);
            StringAssert.Contains(Field<TextBox>(new FormRevisionHistory(), "textBoxHistory").Text, "FENRERA_CALCULATOR_VERSION");
        }

        [TestMethod]
        public void UserSoilListing_ListsInOrderAndDeletes_CopesWithUnsavedInput()
        {
            var project = ExportImportTests.CreateProjectWithThreeInputs("Soil Listing");
            Input input;
            using (var db = new FENRERA_DB())
            {
                input = db.Inputs.Single(i => i.ProjectID == project.Id && i.UseUserSoil);
            }
            var form = new FormUserSoilListing(input, project);
            var list = Field<ListView>(form, "listViewLayers");
            CollectionAssert.AreEqual(new[] { "1", "2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            form.Show();
            list.Items[0].Selected = true;
            using (new DialogAnswerer(DialogResult.Yes))
            {
                Call(form, "buttonDelete_Click", null, EventArgs.Empty);
            }
            Assert.AreEqual(1, list.Items.Count);
            form.Close();
            Assert.AreEqual(DialogResult.OK, form.DialogResult);
            using (var db = new FENRERA_DB())
            {
                // The remaining layer keeps LayerNum 2, so deleting layer 1 does not renumber the
                // rest. Single also proves that only one layer is left.
                Assert.AreEqual(2, db.UserSoilLayers.Single(l => l.InputID == input.Id).LayerNum);
            }

            var unsaved = new FormUserSoilListing(new Input { PoleName = "Not Specified", NotSaved = true }, project);
            Assert.AreEqual(0, Field<ListView>(unsaved, "listViewLayers").Items.Count);
        }

        [TestMethod]
        public void DeleteProject_RemovesItAndMovesItsArchiveFile()
        {
            // The Guid in "N" form, 32 hex digits, makes the project and its export file name
            // unique, so files left by an earlier run cannot satisfy the checks.
            var project = ExportImportTests.CreateProjectWithThreeInputs("Deleted Project " + Guid.NewGuid().ToString("N"));
            var main = new FormMain();
            ExportImportTests.CallFormMain("ExportProjectToCsv", DataInformation.ArchiveDirectory, project);
            string name = "FENRERA Export - " + project.Name + ".csv";
            Assert.IsTrue(File.Exists(Path.Combine(DataInformation.ArchiveDirectory, name)));
            // The project tree is loaded with the new project's id before the delete handler runs.
            Call(main, "LoadProjectsTree", null, project.Id, null, false, false);
            using (new DialogAnswerer(DialogResult.Yes))
            {
                Call(main, "DeleteProjectToolStripMenuItem_Click", null, EventArgs.Empty);
            }
            using (var db = new FENRERA_DB())
            {
                Assert.IsNull(db.Projects.Find(project.Id));
            }
            // The export file must move out of the archive directory and into the deleted
            // directory, from which the test then removes it.
            Assert.IsFalse(File.Exists(Path.Combine(DataInformation.ArchiveDirectory, name)));
            string deleted = Path.Combine(DataInformation.DeletedDirectory, name);
            Assert.IsTrue(File.Exists(deleted));
            File.Delete(deleted);
        }

        [TestMethod]
        public void ResetDatabase_CopiesTheShippedDatabaseBack()
        {
            string testDatabase = DataInformation.DataFilePath;
            string resetCopy = Path.Combine(Path.GetTempPath(), "FENRERA_Reset_" + Guid.NewGuid().ToString("N") + ".db");
            File.Copy(testDatabase, resetCopy);
            // DataFilePath is static, so the reset works on a throwaway copy, and finally restores
            // the path for later tests.
            DataInformation.DataFilePath = resetCopy;
            try
            {
                var main = new FormMain();
                ExportImportTests.CreateProjectWithThreeInputs("Before Reset");
                using (new DialogAnswerer(DialogResult.Yes))
                {
                    Call(main, "ResetDatabaseToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                using (var db = new FENRERA_DB())
                {
                    // After the reset, the project made beforehand is gone and the default project
                    // is back.
                    Assert.IsFalse(db.Projects.Any(p => p.Name == "Before Reset"));
                    Assert.IsNotNull(db.Projects.Find(DataInformation.DefaultProjectId));
                }
            }
            finally
            {
                DataInformation.DataFilePath = testDatabase;
                File.Delete(resetCopy);
            }
        }
    }
}
