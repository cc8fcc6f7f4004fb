/*
 * Drives the main window as a user would. Each test constructs a FormMain, sets its private
 * controls by name and calls its private event handlers with a null sender, then checks the
 * controls, the form's myInput and the database. NewInput is the common start: it selects the
 * default project node, adds an input through the context-menu handler, and fills in pole, name,
 * height, criticality, backfill and soil code. The database persists across tests, so any name
 * looked up later carries a Guid to stay unique. Dialogs that a handler raises are answered inside
 * a DialogAnswerer scope.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using FENRERA.DataContexts;
using FENRERA.Entities;
using FENRERA_WinForms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    /// <summary>
    /// The jobs of the main window, driven through FormMain's own handlers and the controls its
    /// InitializeComponent wires, on the test copy of the database.
    /// </summary>
    [TestClass]
    public class FormMainTests
    {
        /// <summary>
        /// Reads a private field of the form by name through the shared DialogTests helper.
        /// </summary>
        private static T Field<T>(FormMain form, string name)
        {
            return DialogTests.Field<T>(form, name);
        }

        /// <summary>
        /// Invokes a private method of the form by name through DialogTests and returns its result.
        /// </summary>
        private static object Call(FormMain form, string name, params object[] args)
        {
            return DialogTests.Call(form, name, args);
        }

        private static void Click(FormMain form, string handler)
        {
            // Handlers get a null sender and empty event args, as the click handlers here ignore
            // neither in a way the tests depend on.
            Call(form, handler, null, EventArgs.Empty);
        }

        private static void Choose(FormMain form, string combo, string text)
        {
            ComboBox box = Field<ComboBox>(form, combo);
            // FindStringExact returns -1 when no item matches; that clears the selection, and the
            // assert then fails naming the combo and the missing text.
            box.SelectedIndex = box.FindStringExact(text);
            Assert.AreNotEqual(-1, box.SelectedIndex, combo + " has no " + text);
        }

        private static Input MyInput(FormMain form)
        {
            return Field<Input>(form, "myInput");
        }

        /// <summary>
        /// Opens the main window, adds a pole input to the default project through its context menu
        /// and fills the fields as a user would.
        /// </summary>
        private static FormMain NewInput(string name, string pole, string criticality, string backfill, string soilCode)
        {
            FormMain form = new FormMain();
            AdvTree tree = Field<AdvTree>(form, "treeViewProjects");
            // The add handler puts the new input under the selected node; Nodes[0] is the default
            // project.
            tree.SelectedNode = tree.Nodes[0];
            Click(form, "toolStripMenuAddInput_Click");
            // The pole type is chosen before the pole, in the order a user fills the form.
            Choose(form, "comboPoleType", "Timber");
            Choose(form, "comboPole", pole);
            Field<TextBox>(form, "txtPoleName").Text = name;
            // 12 is the minimum distance from groundline to top, which later tests read back as
            // MinDistanceGroundlineToTop.
            Field<DoubleInput>(form, "diMinGlToTop").Value = 12;
            Choose(form, "comboCriticality", criticality);
            Choose(form, "comboBackfill", backfill);
            Choose(form, "comboSoilCode", soilCode);
            return form;
        }

        private static Node FindNode(NodeCollection nodes, string text)
        {
            // Searches only this level of the tree, not child nodes; returns null when no node has
            // the text.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Text == text)
                {
                    return nodes[i];
                }
            }
            return null;
        }

        [TestMethod]
        public void Start_ListsTheDefaultProjectFirstAndFillsTheChoices()
        {
            FormMain form = new FormMain();
            Node first = Field<AdvTree>(form, "treeViewProjects").Nodes[0];
            // The default project is listed first and its node's Tag carries the Project entity.
            Assert.AreEqual(DataInformation.DefaultProjectId, ((Project)first.Tag).Id);
            Assert.IsTrue(Field<ComboBox>(form, "comboPoleType").Items.Count > 0);
            Assert.AreEqual("0", Field<ComboBox>(form, "comboGroundSlopes").Text);
            // The results grid starts with two rows even before any calculation.
            Assert.AreEqual(2, Field<DataGridViewX>(form, "dgvResults").Rows.Count);
        }

        [TestMethod]
        public void ExpandProject_ListsItsPoleInputs()
        {
            // A Guid in the name makes FindNode match only this run's project.
            Project project = ExportImportTests.CreateProjectWithThreeInputs("Expand " + Guid.NewGuid().ToString("N"));
            FormMain form = new FormMain();
            Node node = FindNode(Field<AdvTree>(form, "treeViewProjects").Nodes, project.Name);
            // Expanding loads the pole inputs; they appear in the order they were saved.
            node.Expand();
            Assert.IsTrue(node.Expanded);
            CollectionAssert.AreEqual(new[] { "P1", "P2, corner", "P3" }, Enumerable.Range(0, node.Nodes.Count).Select(i => node.Nodes[i].Text).ToArray());
        }

        [TestMethod]
        public void ViewInput_ShowsItsFieldsSoilLayersAndStoredResults_UltimateBlankWhenNotChecked()
        {
            // Calculating with CheckUltimate off also stores the input and its output, which a
            // second, fresh form then reads back.
            FormMain calculated = NewInput("View " + Guid.NewGuid().ToString("N"), "T14/6", "2", "Native Excavation", "cg");
            string name = MyInput(calculated).PoleName;
            MyInput(calculated).CheckUltimate = false;
            Click(calculated, "btnCalculate_Click");

            FormMain form = new FormMain();
            AdvTree tree = Field<AdvTree>(form, "treeViewProjects");
            tree.Nodes[0].Expand();
            // The node can only be found after its parent was expanded and its children loaded.
            tree.SelectedNode = FindNode(tree.Nodes[0].Nodes, name);
            Click(form, "viewToolStripMenuItem_Click");
            Assert.AreEqual(name, Field<TextBox>(form, "txtPoleName").Text);
            Assert.AreEqual("T14/6", Field<ComboBox>(form, "comboPole").Text);
            Assert.AreEqual("cg", Field<ComboBox>(form, "comboSoilCode").Text);
            // The reference soil for "cg" has three layers.
            Assert.AreEqual(3, Field<ListViewEx>(form, "listViewSoilLayers").Items.Count);
            Assert.AreEqual("T14/6", Field<ListViewEx>(form, "listViewResults1").Items[0].SubItems[1].Text);
            Assert.AreEqual(name, Field<TextBoxX>(form, "txtCurrentPoleName").Text);
            DataGridViewRow rotation = Field<DataGridViewX>(form, "dgvResults").Rows[0];
            Assert.AreEqual("0.041", rotation.Cells[0].Value);
            // Cells 4 and 5 hold the ultimate results, which stay empty because CheckUltimate was
            // off.
            Assert.IsNull(rotation.Cells[4].Value);
            Assert.IsNull(rotation.Cells[5].Value);
        }

        [TestMethod]
        public void EditFields_WriteIntoTheInput_ALetterInEastingBlocksSaving()
        {
            FormMain form = NewInput("Edited", "T14/6", "2", "Native Excavation", "cg");
            Input input = MyInput(form);
            Assert.AreEqual("Edited", input.PoleName);
            Assert.AreEqual(12, input.MinDistanceGroundlineToTop);
            Assert.IsNotNull(input.PoleID);
            // The message records why SoilOccurrenceID is set without the test choosing one.
            Assert.IsNotNull(input.SoilOccurrenceID, "the only occurrence of cg is chosen by itself");
            // Checking the box writes the depth into the input; unchecking it sets
            // DepthToWaterTable back to null.
            Field<CheckBox>(form, "cbWaterTableDepth").Checked = true;
            Field<DoubleInput>(form, "diWaterTableDepth").Value = 1.5;
            Assert.AreEqual(1.5, input.DepthToWaterTable);
            Field<CheckBox>(form, "cbWaterTableDepth").Checked = false;
            Assert.IsNull(input.DepthToWaterTable);
            Assert.IsTrue((bool)Call(form, "CheckIsRecordValidToSave"));

            TextBox easting = Field<TextBox>(form, "txtEasting");
            // Any non-digit, here the letter, sets the error text on the box and makes the record
            // invalid to save.
            easting.Text = "33a5000";
            Assert.AreEqual("Not a numeric value.", Field<ErrorProvider>(form, "errorProvider1").GetError(easting));
            Assert.IsFalse((bool)Call(form, "CheckIsRecordValidToSave"));
            easting.Text = "335000";
            // A valid number clears the error to the empty string and is stored in Easting as
            // 335000.
            Assert.AreEqual(string.Empty, Field<ErrorProvider>(form, "errorProvider1").GetError(easting));
            Assert.AreEqual(335000, input.Easting);
            Assert.IsTrue((bool)Call(form, "CheckIsRecordValidToSave"));
        }

        [TestMethod]
        public void UserDefinedSoilSwitch_SwapsTheSoilLayers()
        {
            FormMain form = NewInput("User Soil", "T14/6", "2", "Native Excavation", "cg");
            ListViewEx layers = Field<ListViewEx>(form, "listViewSoilLayers");
            Assert.AreEqual(3, layers.Items.Count);
            // Switching to user soil clears the reference layers; with no user layers the input
            // cannot be calculated until the switch is turned off again.
            Field<SwitchButton>(form, "sbUserDefined").Value = true;
            Assert.IsTrue(MyInput(form).UseUserSoil);
            Assert.AreEqual(0, layers.Items.Count);
            Assert.IsFalse((bool)Call(form, "CheckIsRecordValidToCalculate"));
            Field<SwitchButton>(form, "sbUserDefined").Value = false;
            Assert.AreEqual(3, layers.Items.Count);
            Assert.IsTrue((bool)Call(form, "CheckIsRecordValidToCalculate"));
        }

        [TestMethod]
        public void AddInput_PutsAnUnsavedPoleUnderTheProject()
        {
            FormMain form = new FormMain();
            AdvTree tree = Field<AdvTree>(form, "treeViewProjects");
            tree.SelectedNode = tree.Nodes[0];
            Click(form, "toolStripMenuAddInput_Click");
            // The add handler selects the new node, so SelectedNode is the added input.
            Node added = tree.SelectedNode;
            Assert.AreSame(tree.Nodes[0], added.Parent);
            Assert.AreEqual("Not Specified", added.Text);
            // The new node's Tag is an unsaved Input and the same object the form edits as
            // myInput.
            Assert.IsTrue(((Input)added.Tag).NotSaved);
            Assert.AreSame(added.Tag, MyInput(form));
        }

        [TestMethod]
        public void SaveRecord_StoresTheInputAndListsIt()
        {
            string name = "Saved " + Guid.NewGuid().ToString("N");
            FormMain form = NewInput(name, "T14/6", "2", "Native Excavation", "cg");
            // Saving stores the input under the default project, adds it to the tree and clears
            // NotSaved.
            Click(form, "btnSaveRecord_Click");
            using (FENRERA_DB db = new FENRERA_DB())
            {
                Input stored = db.Inputs.Single(i => i.PoleName == name);
                Assert.AreEqual(DataInformation.DefaultProjectId, stored.ProjectID);
                Assert.AreEqual(12, stored.MinDistanceGroundlineToTop);
            }
            Assert.IsNotNull(FindNode(Field<AdvTree>(form, "treeViewProjects").Nodes[0].Nodes, name));
            Assert.IsFalse(MyInput(form).NotSaved);
        }

        [TestMethod]
        public void Calculate_ShowsResults_WarnsWhenALargerPoleIsNeeded()
        {
            FormMain form = NewInput("Calculated", "T14/6", "2", "Native Excavation", "cg");
            Click(form, "btnCalculate_Click");
            ListViewEx results = Field<ListViewEx>(form, "listViewResults1");
            Assert.AreEqual("T14/6", results.Items[0].SubItems[1].Text);
            Assert.AreEqual("2.0", results.Items[1].SubItems[1].Text);
            Assert.AreEqual(DateTime.Today.ToShortDateString(), Field<ListViewEx>(form, "listViewResults2").Items[0].SubItems[1].Text);
            // 0.041 is the rotation result for this input, the same value the view test reads
            // back.
            Assert.AreEqual("0.041", Field<DataGridViewX>(form, "dgvResults").Rows[0].Cells[0].Value);
            // No warning for a pole that is large enough.
            Assert.AreEqual(string.Empty, Field<WarningBox>(form, "warningBox1").Text);
            using (FENRERA_DB db = new FENRERA_DB())
            {
                int id = MyInput(form).Id;
                // Calculation stores exactly one Output for the input.
                Assert.AreEqual(1, db.Outputs.Count(o => o.InputID == id));
            }

            // A smaller pole with concrete backfill and a water table at 1.5 needs the larger
            // T15.5/6, which triggers both warnings.
            FormMain small = NewInput("Too Small", "T11/6", "1", "Concrete 14MPa", "gh");
            Field<CheckBox>(small, "cbWaterTableDepth").Checked = true;
            Field<DoubleInput>(small, "diWaterTableDepth").Value = 1.5;
            Click(small, "btnCalculate_Click");
            Assert.AreEqual("T15.5/6", Field<ListViewEx>(small, "listViewResults1").Items[0].SubItems[1].Text);
            WarningBox warning = Field<WarningBox>(small, "warningBox1");
            StringAssert.Contains(warning.PlainText, "The \"Required Pole\" is larger than the \"Requested Pole\"");
            StringAssert.Contains(warning.PlainText, "Timber poles with Concrete backfill");
        }

        [TestMethod]
        public void DeleteInput_RemovesItFromTheDatabaseAndTheTree()
        {
            string name = "Deleted " + Guid.NewGuid().ToString("N");
            FormMain form = NewInput(name, "T14/6", "2", "Native Excavation", "cg");
            Click(form, "btnSaveRecord_Click");
            AdvTree tree = Field<AdvTree>(form, "treeViewProjects");
            tree.SelectedNode = FindNode(tree.Nodes[0].Nodes, name);
            // The answerer replies Yes to the delete confirmation while the handler runs.
            using (new DialogAnswerer(DialogResult.Yes))
            {
                Click(form, "deleteToolStripMenuItem_Click");
            }
            using (FENRERA_DB db = new FENRERA_DB())
            {
                // The input is gone from the database and its node from the tree.
                Assert.IsFalse(db.Inputs.Any(i => i.PoleName == name));
            }
            Assert.IsNull(FindNode(tree.Nodes[0].Nodes, name));
        }

        [TestMethod]
        public void SortProjects_AToZAndZToA_KeepTheDefaultProjectFirst()
        {
            using (FENRERA_DB db = new FENRERA_DB())
            {
                db.Projects.Add(new Project { Name = "Sort A", DateCreated = DateTime.Now });
                // B is created a day later than A, so a name sort and a date sort would give
                // different orders.
                db.Projects.Add(new Project { Name = "Sort B", DateCreated = DateTime.Now.AddDays(1) });
                db.SaveChanges();
            }
            FormMain form = new FormMain();
            NodeCollection nodes = Field<AdvTree>(form, "treeViewProjects").Nodes;
            // Position of a node by its text; First throws if the text is not in the tree.
            Func<string, int> position = text => Enumerable.Range(0, nodes.Count).First(i => nodes[i].Text == text);
            Click(form, "sortAToZToolStripButton_Click");
            // Both sort directions keep the default project at index 0.
            Assert.AreEqual(DataInformation.DefaultProjectId, ((Project)nodes[0].Tag).Id);
            Assert.IsTrue(position("Sort A") < position("Sort B"));
            Click(form, "sortZToAToolStripButton_Click");
            Assert.AreEqual(DataInformation.DefaultProjectId, ((Project)nodes[0].Tag).Id);
            Assert.IsTrue(position("Sort A") > position("Sort B"));
        }

        [TestMethod]
        public void Exit_ClosesTheMainWindow()
        {
            FormMain form = new FormMain();
            Click(form, "ExitToolStripMenuItem_Click");
            // The exit handler closes the form, which disposes it.
            Assert.IsTrue(form.IsDisposed);
        }
    }
}
