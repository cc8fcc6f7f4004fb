using FENRERA.Calculator;
using FENRERA.DataContexts;
using FENRERA.Entities;
using FENRERA.Utilities;
using FENRERA_WinForms.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Deployment.Application;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using DotNetBar = DevComponents.DotNetBar;

namespace FENRERA_WinForms
{
    /// <summary>
    /// FormMain is the main user interface of the FENRERA application.  FormMain provides the user with the option to navigate
    /// between one or more Projects, which each contain one or more Poles for which embedment depth calculations can be performed
    /// The Report generation functionality is also accessed from this point.
    /// </summary>
    public partial class FormMain : Form
    {
        #region Well Defined Class Methods

        /// <summary>
        /// PopulateResultsDataGridView populates the datagridview that shows the Rotation and Deflection results
        /// </summary>
        /// <param name="output"></param>
        private void PopulateResultsDataGridView(Output output)
        {
            // Populate Rotation values
            dgvResults.Rows[0].Cells[0].Value = output.Perm_GL_RotationResult.Value.ToString("0.###");
            // Every result and limit is nullable. Permanent and Serviceability are read with .Value,
            // so those eight must be set; the Ultimate four stay null when the input's CheckUltimate
            // is false, and their cells are left blank. Columns run Permanent, Serviceability,
            // Ultimate, each as a result/limit pair. "0.###" keeps at most three decimals and
            // drops trailing zeros: 0.5000 shows as "0.5" and 1.23456 as "1.235".
            dgvResults.Rows[0].Cells[1].Value = output.Perm_GL_RotationLimit.Value.ToString("0.###");
            dgvResults.Rows[0].Cells[2].Value = output.Serv_GL_RotationResult.Value.ToString("0.###");
            dgvResults.Rows[0].Cells[3].Value = output.Serv_GL_RotationLimit.Value.ToString("0.###");
            dgvResults.Rows[0].Cells[4].Value = output.Ultimate_GL_RotationResult?.ToString("0.###");
            dgvResults.Rows[0].Cells[5].Value = output.Ultimate_GL_RotationLimit?.ToString("0.###");

            // Populate Deflection values
            dgvResults.Rows[1].Cells[0].Value = output.Perm_GL_DeflectionResult.Value.ToString("0.###");
            // Deflection uses the same column layout and format as rotation, on row 1.
            dgvResults.Rows[1].Cells[1].Value = output.Perm_GL_DeflectionLimit.Value.ToString("0.###");
            dgvResults.Rows[1].Cells[2].Value = output.Serv_GL_DeflectionResult.Value.ToString("0.###");
            dgvResults.Rows[1].Cells[3].Value = output.Serv_GL_DeflectionLimit.Value.ToString("0.###");
            dgvResults.Rows[1].Cells[4].Value = output.Ultimate_GL_DeflectionResult?.ToString("0.###");
            dgvResults.Rows[1].Cells[5].Value = output.Ultimate_GL_DeflectionLimit?.ToString("0.###");
        }

        /// <summary>
        /// PopulateResultsListView1 populates the first columns of listView that shows the required Pole, Embedment details etc.
        /// </summary>
        /// <param name="output"></param>
        private void PopulateResultsListView1(Output output, string footingDetail)
        {
            double ldbendingMoment = 0;

            // BendingMoment is nullable. A missing moment is shown as "0" rather than left blank.
            if (output.BendingMoment != null)
            {
                ldbendingMoment = (double)output.BendingMoment;
            }

            // A null RequiredPole means no pole satisfied the checks. In that case the results
            // panel is hidden and every other value is blanked, so nothing from a previous pole is
            // left showing.
            if (output.RequiredPole != null)
            {
                panelResults.Visible = true;
                listViewResults1.Items[0].SubItems[1].Text = output.RequiredPole.Designation;
                // Adding 0.001 before formatting to one decimal pushes a depth that sits just
                // under a rounding boundary up by a tenth, so the displayed depth errs deeper. For
                // example, 1.2495 becomes 1.2505 and shows as "1.3" instead of "1.2".
                listViewResults1.Items[1].SubItems[1].Text = (output.RequiredEmbedmentDepth + 0.001).ToString("0.0");
                listViewResults1.Items[2].SubItems[1].Text = output.MinAugerSize.ToString();
                listViewResults1.Items[3].SubItems[1].Text = ldbendingMoment.ToString("0.##");
                listViewResults1.Items[4].SubItems[1].Text = output.CalculatorVersion.ToString();
                listViewResults1.Items[5].SubItems[1].Text = footingDetail;
            }
            else
            {
                panelResults.Visible = false;
                listViewResults1.Items[0].SubItems[1].Text = "No Valid Pole";
                listViewResults1.Items[1].SubItems[1].Text = string.Empty;
                listViewResults1.Items[2].SubItems[1].Text = string.Empty;
                listViewResults1.Items[3].SubItems[1].Text = string.Empty;
                listViewResults1.Items[4].SubItems[1].Text = string.Empty;
                listViewResults1.Items[5].SubItems[1].Text = string.Empty;
            }
        }

        /// <summary>
        /// PopulateResultsListView2 populates the second columns of listView that shows the calculation date details etc.
        /// </summary>
        /// <param name="output"></param>
        private void PopulateResultsListView2(Output output)
        {
            // The date is formatted in the current culture's short date pattern.
            listViewResults2.Items[0].SubItems[1].Text = output.CalculationsDate.ToShortDateString();
            // The name comes from the current settings, not from the output. It shows whoever is
            // using the application now.
            listViewResults2.Items[1].SubItems[1].Text = Properties.Settings.Default.UserName;
        }

        /// <summary>
        /// CreateResultsDataGridViewRows populates the dgvResults DataGridView control with constant display rows
        /// </summary>
        private void CreateResultsDataGridViewRows()
        {
            // Add units header and padding
            dgvResults.RowHeadersDefaultCellStyle.Padding = new Padding(dgvResults.RowHeadersWidth);
            // Clearing first means repeated calls always leave exactly two rows. The populate
            // method writes by index, so Rotation must stay row 0 and Deflection row 1.
            dgvResults.Rows.Clear();
            int lnRow = dgvResults.Rows.Add();
            dgvResults.Rows[lnRow].HeaderCell.Value = "Rotation (°)";

            lnRow = dgvResults.Rows.Add();
            dgvResults.Rows[lnRow].HeaderCell.Value = "Deflection (m)";

        }

        /// <summary>
        /// Draw Headers in row header
        /// </summary>
        private void dgvResults_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Row header text is drawn by hand 20 px in and 4 px down. A row with no header value
            // draws an empty string instead of throwing on ToString.
            e.Graphics.DrawString((dgvResults.Rows[e.RowIndex].HeaderCell.Value ?? "").ToString(), dgvResults.Font, Brushes.Black, new PointF(e.RowBounds.Left + 20, e.RowBounds.Top + 4));
        }

        /// <summary>
        /// Draw border around column header
        /// </summary>
        private void columnHeaderLabel_Paint(object sender, PaintEventArgs e)
        {
            Label lbl = sender as Label;

            if (lbl != null)
            {
                // Draws the border in the BorderColor.
                Point pt = new Point(0, 0);
                // The rectangle is in the label's own coordinates and matches its size, so the
                // border follows the label's edges. This handler can be shared by any label.
                Rectangle rect = new Rectangle(pt, lbl.Size);

                ControlPaint.DrawBorder(e.Graphics, rect, Color.LightGray, ButtonBorderStyle.Solid);
            }
        }
        #endregion
        #region Event Handlers For The TopMenu

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSettings formSettings = new FormSettings();
            formSettings.ShowDialog();
        }
        #endregion
        #region Event Handlers Directly From Tree Control

        /// <summary>
        /// Event handler for the tool strip button to add a new project to the FENRERA Application.
        /// </summary>
        private void newProjectToolStripButton_Click(object sender, EventArgs e)
        {
            DialogResult lddRes = DialogResult.None;
            int? lnTreeId = null;

            // Load new projects details using project form.  If successful, reload project tree using ne project Id 
            // to go straight to that area of the tree

            using (FENRERA_DB loContext = new FENRERA_DB())
            {
                FormProject formProject = new FormProject(null, loContext);
                lddRes = formProject.ShowDialog();
                if (lddRes == DialogResult.OK)
                {
                    lnTreeId = formProject.MyProject.Id;
                }
            }

            // The tree is reloaded only after the dialog's context has been disposed, and only
            // when the dialog returned OK and supplied the new project's Id.
            if (lddRes == DialogResult.OK)
            {
                LoadProjectsTree(null, lnTreeId);
            }
        }

        private void sbUserDefined_ValueChanged(object sender, EventArgs e)
        {
            // The flag is checked so that a change to the switch made while it is set does not
            // rewrite myInput, reload soil layers or change button state.
            if (!myIgnoreControlChanges)
            {
                if (myInput != null)
                {
                    myInput.UseUserSoil = sbUserDefined.Value;

                    // Get the List Layers
                    using (FENRERA_DB loContext = new FENRERA_DB())
                    {
                        SoilSymbolOccurrence dummy;
                        myInput.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(myInput, loContext, out dummy);
                    }

                    // Single call so that the name of the selected soil is displayed in the GUI
                    PopulateSoilLayerListView();

                    btnManageUserSoil.Visible = myInput.UseUserSoil;

                    DetermineVisibleStateOfCalculateButton(true);
                }
            }
        }

        /// <summary>
        /// This method relates to the selection of the User Defined Soil Check Box and by association
        /// opens the User Defined Soil Manager Form.  This form allows the user to add and update user defined soil layer
        /// combos
        /// </summary>
        private void btnManageUserSoil_Click(object sender, EventArgs e)
        {
            FormUserSoilListing lodlgUserSoilListing = new FormUserSoilListing(myInput, myProject);

            if (lodlgUserSoilListing.ShowDialog() == DialogResult.OK)
            {
                // Get the List Layers
                using (FENRERA_DB loContext = new FENRERA_DB())
                {
                    SoilSymbolOccurrence dummy;
                    myInput.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(myInput, loContext, out dummy);
                    myInput.UserSoilLayers = null;
                }

                // Single call so that the name of the selected soil is displayed in the GUI
                PopulateSoilLayerListView();

                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        private void btnSaveRecord_Click(object sender, EventArgs e)
        {
            using (FENRERA_DB loContext = new FENRERA_DB())
            {
                // The record is saved before the tree reload and the display update, so both of
                // them see the saved state. All three use the same context.
                SaveInputRecord(loContext);
                LoadProjectsTree(myInput, null);

                // Make the display show the result if any exist
                UpdateCurrentlyDisplaying(loContext);
            }
        }

        /// <summary>
        /// This method opens the About the FENRERA form
        /// </summary>
        private void aboutFenreraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormAboutBox formAboutBox = new FormAboutBox();
            formAboutBox.ShowDialog();
        }
        #endregion
        #region Event Handlers From The Tree's ContextMenuStrip

        private void DisplaySelectedNodeDetails()
        {
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                DisplayNodeDetails(loTreeNode);
            }
        }
        /// <summary>
        /// This method is triggered from the selection of the Delete from the Tree's ContextMenuStrip.
        /// When triggered the selected Pole is deleted from the database and the tree view is refreshed accordingly
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Determine the selected node and proceed accordingly
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                bool lbDataChanged = false;

                Input loInputDetails = loTreeNode.Tag as Input;
                if (loInputDetails != null)
                {
                    if (MessageBox.Show("Are you sure you wish to delete Pole \"" + loInputDetails.PoleName + "\"?",
                                        "Pole Delete - Confirm Required",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        using (FENRERA_DB loContext = new FENRERA_DB())
                        {
                            // The node's tag was loaded by a different context, so the pole is
                            // fetched again by Id here, because EF's Remove only accepts entities
                            // tracked by this context. If the pole is already missing from the
                            // database, nothing is saved and the tree is left unchanged.
                            Input foundInput = loContext.Inputs.Find(loInputDetails.Id);
                            if (foundInput != null)
                            {
                                loContext.Inputs.Remove(foundInput);
                                loContext.SaveChanges();
                                lbDataChanged = true;
                            }
                        }
                    }
                }

                if (lbDataChanged)
                {
                    DevComponents.AdvTree.Node loParent = loTreeNode.Parent;
                    // On this path only the deleted node is removed from the tree. The tree is
                    // reloaded in full only when the parent has no pole nodes left.
                    loParent.Nodes.Remove(loTreeNode);

                    // Select top display item, or create a temp node if there are no pole nodes left to display
                    if (loParent.Nodes.Count > 0)
                    {
                        treeViewProjects.SelectedNode = loParent.Nodes[0];
                        DisplayNodeDetails(treeViewProjects.SelectedNode);
                    }
                    else
                    {
                        Input loDefInput = GetFirstDefaultInput();
                        // Reload the tree; a temporary pole node is added when no default pole exists
                        DevComponents.AdvTree.Node testingval = LoadProjectsTree(loDefInput, null);

                        // testingval is used without a null check, so LoadProjectsTree must return
                        // a node whenever there is no default pole.
                        if (loDefInput == null)
                        {
                            myAddTempNode = true;
                            testingval.Expand();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is triggered from the selection of the View Details from the Tree's ContextMenuStrip.
        /// When triggered the inputs for the selected pole are displayed within the display panel.  The method thus displays
        /// the passed in record
        /// </summary>
        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                DisplayNodeDetails(loTreeNode);
            }
        }

        /// <summary>
        /// This method is triggered from the selection of the Edit Details from the Tree's ContextMenuStrip, and is also 
        /// called on items double clicked.
        /// This method opens the FormProjects which allows for editing of the associated project details.
        /// On exit of the in this method, the project details are refreshed on the tree structure to hilight any changes if so made
        /// </summary>
        private void editProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Determine the selected node and proceed accordingly
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                Project loProject = loTreeNode.Tag as Project;

                if (loProject != null)
                {
                    using (FENRERA_DB loContext = new FENRERA_DB())
                    {
                        FormProject loProjectForm = new FormProject(loProject, loContext);

                        if (loProjectForm.ShowDialog() == DialogResult.OK)
                        {
                            LoadProjectsTree(null, loProject.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Export the selected Project to CSV
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Determine the selected node and proceed accordingly
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                Project loProject = loTreeNode.Tag as Project;

                if (loProject != null)
                {
                    // Get the default Export Directory
                    string uploadFolder = Properties.Settings.Default.DefaultExportLocation;

                    // Prompt the user for the file to export the selected project
                    
                    SaveFileDialog fldrDlg = new SaveFileDialog();
                    fldrDlg.DefaultExt = "csv";
                    fldrDlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";

                    string defaultFileName = loProject.Name;

                    // Remove illegal characters
                    string invalidChars = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()) + ",";
                    // Characters that are invalid in a file name or a path, plus the comma, become
                    // '_'. For example, "Main St, Lot 4/5" becomes "Main St_ Lot 4_5".
                    foreach (char c in invalidChars)
                    {
                        defaultFileName = defaultFileName.Replace(c, '_');
                    }

                    // Append default name prefix and extension
                    defaultFileName = "FENRERA Export - " + defaultFileName + ".csv";

                    if (!string.IsNullOrEmpty(uploadFolder))
                    {
                        fldrDlg.InitialDirectory = uploadFolder;
                    }

                    fldrDlg.FileName = defaultFileName;

                    if (fldrDlg.ShowDialog() == DialogResult.OK)
                    {
                        string exportPath = fldrDlg.FileName;
                        ExportProjectToCsvFile(loProject, exportPath);
                    }
                }
            }
        }

        private static void ExportProjectToCsvFile(Project project, string exportPath)
        {
            FenreraExport fenreraExport = new FenreraExport(project);
            string content = fenreraExport.DoExport();
            // A null result from DoExport writes nothing and shows no message.
            if (content != null)
            {
                try
                {
                    // WriteAllText replaces an existing file. The save dialog has already asked
                    // about overwriting, since it prompts by default.
                    File.WriteAllText(exportPath, content);
                    MessageBox.Show("Pole data successfully exported to \r\n\"" + exportPath + "\"", "Export Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error encountered exporting pole data.\r\nError Message = " + ex.Message, "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        /// <summary>
        /// This method reloads the project tree.
        /// </summary>
        private void sortAToZToolStripButton_Click(object sender, EventArgs e)
        {
            LoadProjectsTree(myInput, null, true);
        }

        /// <summary>
        /// This method reloads the project tree.
        /// </summary>
        private void sortZToAToolStripButton_Click(object sender, EventArgs e)
        {
            LoadProjectsTree(myInput, null, false);
        }

        private void txtDouble_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CheckForValidDouble(sender);
        }

        private void CheckForValidDouble(object sender)
        {
            if (sender is TextBox)
            {
                TextBox loTextBox = sender as TextBox;

                try
                {
                    // Forces an exception to be generated if there is no numeric value present.
                    if (!String.IsNullOrEmpty(loTextBox.Text))
                    {
                        // Parse uses the current culture and throws on text that isn't a number,
                        // or on one too large for a double. An empty box counts as valid and
                        // clears the error.
                        double lddded = double.Parse(loTextBox.Text);
                    }

                    errorProvider1.SetError(loTextBox, string.Empty);
                }
                catch (Exception ex)
                {
                    Type ldType = ex.GetType();
                    errorProvider1.SetError(loTextBox, "Not a numeric value.");
                    errorProvider1.SetIconAlignment(loTextBox, ErrorIconAlignment.MiddleLeft);
                }
            }
        }

        private void txtEasting_TextChanged(object sender, EventArgs e)
        {
            CheckForValidDouble(sender);
            DetermineVisibleStateOfCalculateButton(false);

            try
            {
                // This runs on every keystroke. Text that doesn't parse, such as "" or "-", is
                // ignored, and Easting keeps its last valid value.
                double ld = double.Parse(txtEasting.Text);
                myInput.Easting = ld;
            }
            catch (Exception)
            {
            }
        }

        private void txtNorthing_TextChanged(object sender, EventArgs e)
        {
            CheckForValidDouble(sender);
            DetermineVisibleStateOfCalculateButton(false);

            try
            {
                // Northing follows the same rule as Easting: unparsable text leaves the previous
                // value in place.
                double ld = double.Parse(txtNorthing.Text);
                myInput.Northing = ld;
            }
            catch (Exception)
            {
            }

        }

        private void reportPDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                Project loProject = loTreeNode.Tag as Project;

                if (loProject != null)
                {
                    using (FENRERA_DB loContext = new FENRERA_DB())
                    {
                        FENRERA_WinForms.Forms.FormReport formReport = new Forms.FormReport(ReportData.CreateReportData(loContext, loProject));
                        formReport.ShowDialog();
                    }
                }
            }
        }

        private void WarningBox1_CloseClick(object sender, EventArgs e)
        {
            warningBox1.Visible = false;
        }

        private void ExportAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportAllInputs(true);
        }

        private void ImportAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you wish to restore archived Projects to the database?\r\n\n" +
                                "Note that this will only restore Projects and Poles that are not currrently in the database.\r\n" +
                                "Existing records will NOT be overriden",
                "Project RESTORE - Confirm Required",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The restore runs on the UI thread and blocks it, so the wait cursor is shown
                // until it returns.
                Cursor.Current = Cursors.WaitCursor;
                ImportAllProjects(true);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Enable or disable the Project Tree Node Context Menu items depending 
        /// Context Menu Event Hanlders For The TreeViewProjects TreeView Control.
        /// For example, can't delete the default Project
        /// </summary>
        private void ContextMenuStripProject_Opening(object sender, CancelEventArgs e)
        {
            // Default to visible
            deleteProjectToolStripMenuItem.Visible = true;
            toolStripSeparator1.Visible = true;

            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                Project loProject = loTreeNode.Tag as Project;

                if (loProject != null)
                {
                    // The Project with Id 1 is the default. Both items are reset to visible at the
                    // start of every opening, because the same menu serves every project node.
                    // Without that reset, they would stay hidden after the default project's menu
                    // had been shown.
                    if (loProject.Id == 1)
                    {
                        // Not Permitted to Delete the Default Project
                        deleteProjectToolStripMenuItem.Visible = false;
                        toolStripSeparator1.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Delete the selected Project
        /// </summary>
        private void DeleteProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Determine the selected node and proceed accordingly
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                Project loProject = loTreeNode.Tag as Project;
                string projName = loProject != null ? loProject.Name : null;

                if (loProject != null)
                {
                    if (MessageBox.Show("Are you sure you wish to delete Project \"" + loProject.Name + "\"?",
                                        "Project Delete - Confirm Required",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        bool lbDataChanged = false;

                        using (FENRERA_DB loContext = new FENRERA_DB())
                        {
                            // The project is fetched again by Id for the same reason. Its tree
                            // node is removed only if the database delete actually ran.
                            Project foundProj = loContext.Projects.Find(loProject.Id);
                            if (foundProj != null)
                            {
                                loContext.Projects.Remove(foundProj);
                                loContext.SaveChanges();
                                lbDataChanged = true;
                            }
                        }

                        if (lbDataChanged)
                        {
                            treeViewProjects.Nodes.Remove(loTreeNode);

                            // Select top display selectedItem. Cannot delete Default project, so should always be valid
                            Input loDefInput = GetFirstDefaultInput();
                            LoadProjectsTree(loDefInput, null);

                            // Remove from Archive directory if it exists
                            string archName = projName;

                            // Remove illegal characters
                            string invalidChars = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()) + ",";
                            // This replacement and the "FENRERA Export - " prefix must stay identical
                            // to the CSV export naming, or the archived file of the deleted
                            // project won't be found. For example, "Main St, Lot 4/5" maps to "FENRERA
                            // Export - Main St_ Lot 4_5.csv".
                            foreach (char c in invalidChars)
                            {
                                archName = archName.Replace(c, '_');
                            }

                            archName = "FENRERA Export - " + archName + ".csv";
                            // Only the archive folder is checked. A file found there is moved
                            // rather than copied, so afterwards it exists in just one of the two
                            // folders.
                            string archPath = DataInformation.ArchiveDirectory + "\\" + archName;
                            string archDeletePath = DataInformation.DeletedDirectory + "\\" + archName;

                            // Move the export to the Deletion Directory if it exists in the Archive folder.  This means it was it was 
                            // previously archived by the user
                            try
                            {
                                if (File.Exists(archPath))
                                {
                                    // File.Move throws when the destination exists. An older file
                                    // of the same name in the deleted folder is therefore removed
                                    // first, and this one takes its place.
                                    if (File.Exists(archDeletePath))
                                    {
                                        File.Delete(archDeletePath);
                                    }

                                    // Any failure here is ignored. The project is already gone
                                    // from the database by this point, so a failure only leaves
                                    // the CSV in the archive folder.
                                    File.Move(archPath, archDeletePath);
                                }
                            }
                            catch (Exception)
                            {
                                // Do nothing if unable to move to archive
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Import Poles from an exported CSV file into the currently selected Project
        /// </summary>
        private void ImportCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog fldrDlg = new OpenFileDialog();
            fldrDlg.DefaultExt = "csv";
            fldrDlg.InitialDirectory = Properties.Settings.Default.DefaultExportLocation;
            fldrDlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";

            // Prompt the user for the file to import from
            if (fldrDlg.ShowDialog() == DialogResult.OK)
            {
                bool lbSuccess = false;
                string filePath = fldrDlg.FileName;

                // Determine the input model into which we will import pole data.  This is the same as the selected node
                DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
                // The file is chosen before the selection is checked. If no Project node is
                // selected, nothing is imported and the same format error message is shown.
                if (loTreeNode != null)
                {
                    Project loProject = loTreeNode.Tag as Project;
                    if (loProject != null)
                    {
                        using (FENRERA_DB loContext = new FENRERA_DB())
                        {
                            if (ImportFromFile(loContext, filePath, loProject))
                            {
                                LoadProjectsTree(null, loProject.Id, null, true);
                                lbSuccess = true;
                            }
                        }
                    }
                }

                if (!lbSuccess)
                {
                    MessageBox.Show("Import failed for file \"" + filePath + "\".\r\n" +
                                    "Check the import file format", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Reset the Default database back to the initial 'empty' database
        /// </summary>
        private void ResetDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you wish to restore the database to defaults?\r\n\n" +
                                "Note that this will remove all Projects and Poles from the database. " +
                                "These can be restored using the File menu, though all calculations will need to be re-done.",
                "Database Reset - Confirm Required",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The reset only happens when the data file exists. It then overwrites that file
                // with the read-only template copy.
                if (File.Exists(DataInformation.DataFilePath))
                {
                    // The template path is relative to the program's folder, not to the
                    // process's current directory.
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", DataInformation.DataFileNameRO), DataInformation.DataFilePath, true);
                    Initialise();

                    // Find first default Pole for display after Reset
                    Input loDefInput = GetFirstDefaultInput();
                    if (loDefInput != null)
                    {
                        // The initial display Id changes only when a default pole exists.
                        // Otherwise it keeps its earlier value and a temporary node is used.
                        myInitialDisplayInputId = loDefInput.Id;
                    }

                    DevComponents.AdvTree.Node testingrest = LoadProjectsTree(loDefInput, null);

                    if (loDefInput == null)
                    {
                        myAddTempNode = true;
                        testingrest.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Display the Revision History form
        /// </summary>
        private void RevisionHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormRevisionHistory revHistoryForm = new FormRevisionHistory();
            revHistoryForm.ShowDialog();
        }

        /// <summary>
        /// Exit the Application
        /// </summary>
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Open the User Guide
        /// </summary>
        private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Establish the current path and append the documentation relative path upon application install (Release or Debug)
            FileInfo fi = new FileInfo(Application.StartupPath + @"\Documentation\FENRERA Pole Embedment Calculator R1.3 (ASP Version).pdf");
            if (fi != null && fi.Exists)
            {
                // Process.Start opens the file with whatever viewer is associated with it. If that
                // fails, the user gets an information message rather than an error.
                try
                {
                    // Start the PDF with the default application; Mono cannot hand a document to
                    // it by itself, so on Linux the desktop's opener is started with the path.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        System.Diagnostics.Process.Start("xdg-open", "\"" + fi.FullName + "\"");
                    else
                        System.Diagnostics.Process.Start(fi.FullName);
                }
                catch (Exception)
                {
                    MessageBox.Show("There was a problem trying to open the Reference file" + Environment.NewLine +
                                    "Check that the necessary application to view this file has been installed", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }

        }

        /// <summary>
        /// Generate a Certification Export Zip for the given project
        /// </summary>
        private void certificationExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // noError is cleared only when the user cancels, and a cancelled export shows no
            // message at all. hasPath is cleared on a cancel or on any exception. After an
            // exception noError is still true, so the error message with the exception text is
            // shown.
            bool noError = true;

            // Ask for export path if not supplied
            bool hasPath = true;
            bool isEmpty = false;

            string exportPath = string.Empty;
            string errorMsg = string.Empty;

            Cursor.Current = Cursors.WaitCursor;

            // Determine the selected node and proceed accordingly
            DevComponents.AdvTree.Node loTreeNode = treeViewProjects.SelectedNode;
            if (loTreeNode != null)
            {
                Project project = loTreeNode.Tag as Project;

                if (project != null)
                {
                    try
                    {
                        using (FENRERA_DB loContext = new FENRERA_DB())
                        {
                            // The count runs in the database. A project with no poles skips every
                            // file operation and only reports that there is nothing to export.
                            int nCount = loContext.Inputs.Where(i => i.ProjectID == project.Id).Count();
                            if (nCount == 0)
                            {
                                isEmpty = true;
                            }
                            else
                            {
                                // Clear the directory before we save the pdf and OSMVersion
                                string[] files = Directory.GetFiles(DataInformation.TempDirectory);
                                // Anything left in TempDirectory would end up in the zip, so stale
                                // files from an earlier export must go. Only top-level files are
                                // deleted, so a subfolder there would still be zipped.
                                foreach (string file in files)
                                {
                                     File.Delete(file);
                                }

                                // Create temporary pdf report file with correct name
                                string projectName = project.Name;

                                // Remove illegal characters
                                string invalidChars = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()) + ",";
                                // The same sanitising keeps the PDF and zip names in step with the
                                // CSV export names.
                                foreach (char c in invalidChars)
                                {
                                    projectName = projectName.Replace(c, '_');
                                }
                                string pdfFileName = "FENRERA Export - " + projectName + ".pdf";
                                string zipFileName = "FENRERA Export - " + projectName + ".zip";

                                var formReport = new FENRERA_WinForms.Forms.FormReport(ReportData.CreateReportData(loContext, project));

                                // Save the project report in the Temp/export directory
                                string relPath = DataInformation.TempDirectory + "\\" + pdfFileName;
                                // The PDF and CSV are written before the folder is chosen. If the
                                // user cancels, they stay in TempDirectory until the next
                                // certification export clears it.
                                formReport.RenderReportAsPdf(relPath);

                                // Save OSM version in the TEMP/export folder
                                ExportProjectToCsv(DataInformation.TempDirectory, project);

                                // Find out where to save the zip
                                string uploadFolder = Properties.Settings.Default.DefaultExportLocation;

                                // Prompt the user for the file to export the selected project
                                FolderBrowserDialog fldrDlg = new FolderBrowserDialog();
                                fldrDlg.Description = "Select Export Folder";
                                if (!string.IsNullOrEmpty(uploadFolder))
                                {
                                    fldrDlg.SelectedPath = uploadFolder;
                                }

                                if (fldrDlg.ShowDialog() == DialogResult.OK)
                                {
                                    uploadFolder = fldrDlg.SelectedPath;
                                }
                                else
                                {
                                    hasPath = false;
                                    noError = false;
                                }

                                // Create the zip file
                                if (hasPath)
                                {
                                    exportPath = uploadFolder + "\\" + zipFileName;

                                    // The user is asked before an existing zip is deleted.
                                    // Answering No ends the export without a message, because
                                    // noError is cleared.
                                    if (File.Exists(exportPath))
                                    {
                                        // Overwrite?
                                        if (MessageBox.Show("The file \"" + exportPath + "\" already exists.\r\n" +
                                                            "Do you wish to overwrite this file?", "Zip File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        {
                                            hasPath = false;
                                            noError = false;
                                        }
                                        else
                                        {
                                            // Delete the file, ready to save again
                                            File.Delete(exportPath);
                                        }
                                    }
                                    if (hasPath)
                                    {
                                        // ZipFile.CreateFromDirectory puts every file in
                                        // TempDirectory into the zip and throws if the zip file
                                        // already exists. That is why the folder is emptied first
                                        // and an existing zip is deleted once the user confirms.
                                        ZipFile.CreateFromDirectory(DataInformation.TempDirectory, exportPath);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // After an exception no zip path is reported. errorMsg holds the exception
                        // text for the final message.
                        hasPath = false;
                        errorMsg = ex.Message;
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            if (isEmpty)
            {
                MessageBox.Show("No pole inputs detected to export.", "Certification Export Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (hasPath)
            {
                MessageBox.Show("The Certification Export has been successfully saved to the following file" + Environment.NewLine + exportPath, "Certification Export - Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (noError)
            {
                if (string.IsNullOrEmpty(errorMsg))
                {
                    errorMsg = "Unknown Error";
                }
                MessageBox.Show("The Certification Export process was not successful" + Environment.NewLine + errorMsg, "Certification Export - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
