/*
 * Lists a pole input's user soil layers from the database in layer-number order, and sends add,
 * edit and delete through dialogs and queries that write to the database themselves. Every saved
 * change sets a flag and reloads the list from a fresh context. The close handler turns that flag
 * into the dialog result the caller reads.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using FENRERA.DataContexts;
using FENRERA.Entities;

namespace FENRERA_WinForms
{
    /// <summary>
    /// Lists the user defined soil layers of a pole input and adds, edits and deletes them through
    /// FormUserSoil. Returns OK when anything changed, so the caller reloads the layers.
    /// </summary>
    public partial class FormUserSoilListing : Form
    {
        private Input myInput;
        private Project myProject;
        /// <summary>
        /// Set by any saved add, edit or delete and never cleared; read only when the form closes.
        /// </summary>
        private bool myChanged;

        public FormUserSoilListing(Input input, Project project)
        {
            InitializeComponent();
            myInput = input;
            myProject = project;
            labelInputName.Text = LabelText();
            LoadLayers();
        }

        private string LabelText()
        {
            // With project "Site A" and pole "P12" this gives "Site A - P12"; a null project gives
            // just "P12".
            return (myProject != null ? myProject.Name + " - " : "") + myInput.PoleName;
        }

        /// <summary>
        /// An input not saved yet has no layers; FormUserSoil saves it with its first layer.
        /// </summary>
        private void LoadLayers()
        {
            listViewLayers.Items.Clear();
            if (myInput.NotSaved)
                return;
            using (var db = new FENRERA_DB())
            {
                // Include loads the type and strength with each layer, so their names can be read
                // after this context is disposed.
                var layers = db.UserSoilLayers.Include(l => l.SoilTypePrimary).Include(l => l.SoilStrengthCode)
                    .Where(l => l.InputID == myInput.Id).OrderBy(l => l.LayerNum).ToList();
                foreach (var layer in layers)
                {
                    var item = new ListViewItem(layer.LayerNum.ToString());
                    item.SubItems.Add(layer.ThicknessM.ToString());
                    item.SubItems.Add(layer.SoilTypePrimary != null ? layer.SoilTypePrimary.Name : "");
                    item.SubItems.Add(layer.SoilStrengthCode != null ? layer.SoilStrengthCode.Name : "");
                    // The entity rides on the row, so SelectedLayer, Edit and Delete read it back
                    // without another query.
                    item.Tag = layer;
                    listViewLayers.Items.Add(item);
                }
            }
        }

        private UserSoilLayer SelectedLayer()
        {
            // MultiSelect is off, so the first selected item is the only one; null means nothing
            // is selected.
            return listViewLayers.SelectedItems.Count > 0 ? listViewLayers.SelectedItems[0].Tag as UserSoilLayer : null;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The next number is one past the highest listed and never below 1: layers 1, 2 and 4
            // give 5, and an empty list gives 1. Gaps are not refilled.
            int nextLayerNum = 1;
            foreach (ListViewItem item in listViewLayers.Items)
                nextLayerNum = Math.Max(nextLayerNum, ((UserSoilLayer)item.Tag).LayerNum + 1);
            ShowFormUserSoil(null, nextLayerNum);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            var layer = SelectedLayer();
            if (layer == null)
                return;
            ShowFormUserSoil(layer, layer.LayerNum);
        }

        /// <summary>
        /// Adds (layer null) or edits a layer in FormUserSoil and reloads the list when it is saved.
        /// </summary>
        private void ShowFormUserSoil(UserSoilLayer layer, int layerNum)
        {
            using (var formUserSoil = new FormUserSoil(myInput, layer, layerNum, LabelText()))
            {
                if (formUserSoil.ShowDialog(this) == DialogResult.OK)
                {
                    myChanged = true;
                    LoadLayers();
                }
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            var layer = SelectedLayer();
            if (layer == null)
                return;
            if (MessageBox.Show("Are you sure you wish to delete soil layer " + layer.LayerNum + "?", "Soil Layer Delete - Confirm Required",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (var db = new FENRERA_DB())
                {
                    // Looked up again by Id in a new context. If the row is already gone nothing
                    // is removed, yet the list is still reloaded and marked changed.
                    var found = db.UserSoilLayers.Find(layer.Id);
                    if (found != null)
                    {
                        db.UserSoilLayers.Remove(found);
                        db.SaveChanges();
                    }
                }
                myChanged = true;
                LoadLayers();
            }
        }

        private void listViewLayers_DoubleClick(object sender, EventArgs e)
        {
            buttonEdit_Click(sender, e);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormUserSoilListing_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every way out, including the Close button, Escape and the title bar, so the
            // result always tells whether anything was saved.
            DialogResult = myChanged ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
