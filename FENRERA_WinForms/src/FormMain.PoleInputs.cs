/*
 * Edits the pole input record held in myInput from the form's combos and fields, then decides
 * which buttons and result panels to show. It saves the record and runs the calculator, loads and
 * shows inputs from a project tree, and imports or exports projects as CSV files in an archive
 * folder. Most handlers skip their work while myIgnoreControlChanges is set, write the chosen
 * entity's id into myInput, and then call DetermineVisibleStateOfCalculateButton. That call shows
 * the save and calculate buttons only when the required ids are set. It shows the results panel
 * only while myOutput's stored InputHashCode still matches myInput.GetKeyCode().
 */
using System;
using System.Deployment.Application;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeldaTo.Licensing;
using FENRERA.Entities;
using FENRERA.Utilities;
using System.Data.Entity;
using DevComponents.AdvTree;
using FENRERA.DataContexts;
using FENRERA.Calculator;
using FENRERA_WinForms.Properties;
using System.IO.Compression;

namespace FENRERA_WinForms {
    public partial class FormMain : Form {

        #region *** Event Handlers ***

        /// <summary>
        /// Skipped while myIgnoreControlChanges is set, so that field population done by code does
        /// not write back into myInput; the other combo handlers follow the same pattern.
        /// </summary>
        private void comboGroundSlopes_SelectedIndexChanged(object sender, EventArgs e) {
            if (!myIgnoreControlChanges) {
                var groundSlope = comboGroundSlopes.SelectedItem as GroundSlope;
                if (groundSlope != null) {
                    myInput.GroundSlope = (double)groundSlope.Value;
                }
                else {
                    // No selection stores a slope of 0 rather than null, so the record always
                    // carries a numeric slope.
                    myInput.GroundSlope = 0;
                }
                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        private void comboCriticality_SelectedIndexChanged(object sender, EventArgs e) {
            if (!myIgnoreControlChanges) {
                var selectedCriticality = comboCriticality.SelectedItem as Criticality;

                if (selectedCriticality != null) {
                    // The loaded navigation object is cleared so that only the id carries the new
                    // choice; the backfill, soil code and occurrence handlers do the same.
                    myInput.Criticality = null;
                    myInput.CriticalityID = selectedCriticality.Id;
                }
                else {
                    myInput.Criticality = null;
                    myInput.CriticalityID = null;
                }

                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        private void comboBackfill_SelectedIndexChanged(object sender, EventArgs e) {
            if (!myIgnoreControlChanges) {
                var selectedBackfill = comboBackfill.SelectedItem as BackfillType;

                if (selectedBackfill != null) {
                    myInput.BackfillType = null;
                    myInput.BackfillTypeID = selectedBackfill.Id;
                }
                else {
                    myInput.BackfillType = null;
                    myInput.BackfillTypeID = null;
                }
                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        private void comboSoilCode_SelectedIndexChanged(object sender, EventArgs e) {
            if (!myIgnoreControlChanges) {
                // A new soil code invalidates the old occurrence list, so the occurrence combo is
                // emptied before it is refilled for the new code.
                comboSoilOccurrence.Text = string.Empty;
                comboSoilOccurrence.Items.Clear();
                var selectedSoilCode = comboSoilCode.SelectedItem as SoilData;

                if (selectedSoilCode != null) {
                    myInput.SoilData = null;
                    myInput.SoilDataID = selectedSoilCode.Id;
                    // The occurrence id is reset because an occurrence picked for the previous
                    // soil code may not exist for the new one.
                    myInput.SoilOccurrence = null;
                    myInput.SoilOccurrenceID = null;

                    using (var db = new FENRERA_DB()) {
                        // Collects the occurrences linked to this soil code through its
                        // SoilSymbolOccurrences, then sorts them, which relies on SoilOccurrence
                        // being comparable.
                        var lstOccurrences = db.SoilDatas.Where(sd => sd.Id == selectedSoilCode.Id).SelectMany(r => r.SoilSymbolOccurrences.Select(sso => sso.SoilOccurrence)).ToList();
                        lstOccurrences.Sort();

                        foreach (var oc in lstOccurrences) {
                            comboSoilOccurrence.Items.Add(oc);
                        }

                        // With exactly one occurrence, its name is put into the combo text so that
                        // no choice is needed. With zero or several, any stale soil layers are
                        // cleared from the input and the list view until the user picks one.
                        if (lstOccurrences.Count == 1) {
                            comboSoilOccurrence.Text = lstOccurrences[0].Name;
                        }
                        else {
                            myInput.ListSoilLayers = null;
                            PopulateSoilLayerListView();
                            // Force user to select soil occurrence symbol ("C", "U", or "Z")
                        }
                    }
                }
                else {
                    // Clearing the soil code clears everything that depends on it: occurrence,
                    // soil layers and the layer list view.
                    myInput.SoilData = null;
                    myInput.SoilDataID = null;
                    myInput.SoilOccurrence = null;
                    myInput.SoilOccurrenceID = null;
                    myInput.ListSoilLayers = null;
                    PopulateSoilLayerListView();
                }
                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        private void comboSoilOccurrence_SelectedIndexChanged(object sender, EventArgs e) {
            if (!myIgnoreControlChanges) {
                var selectedSoilOccurrence = comboSoilOccurrence.SelectedItem as SoilOccurrence;
                if (selectedSoilOccurrence != null) {
                    myInput.SoilOccurrence = null;
                    myInput.SoilOccurrenceID = selectedSoilOccurrence.Id;
                }
                else {
                    myInput.SoilOccurrence = null;
                    myInput.SoilOccurrenceID = null;
                    myInput.ListSoilLayers = null;
                }

                // Soil layers are loaded only when an occurrence is actually selected.
                // GetSoilLayersForInput reads the soil data and occurrence ids already stored in
                // myInput, so the ids must be set above before this call.
                if (comboSoilOccurrence.SelectedItem != null) {
                    using (var db = new FENRERA_DB()) {
                        SoilSymbolOccurrence sso;
                        myInput.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(myInput, db, out sso);
                    }
                }

                // The list view is rebuilt in both branches, so it shows an empty list when the
                // occurrence is cleared.
                PopulateSoilLayerListView();
                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        /// <summary>
        /// An unchecked water table box means no depth: the input gets null and the "not specified"
        /// label is shown in place of the value.
        /// </summary>
        private void ProcessWaterTableDepthFields() {
            lblNotSpecified.Visible = !cbWaterTableDepth.Checked;
            double? depthToWaterTable = null;
            if (cbWaterTableDepth.Checked) {
                depthToWaterTable = diWaterTableDepth.Value;
            }
            myInput.DepthToWaterTable = depthToWaterTable;
            DetermineVisibleStateOfCalculateButton(true);
        }

        /// <summary>
        /// Rebuilds the soil layer list from scratch out of myInput.ListSoilLayers. It leaves the
        /// list empty when there is no input or no layer list, and CheckIsRecordValidToCalculate
        /// counts these rows for user-defined soil.
        /// </summary>
        private void PopulateSoilLayerListView() {
            listViewSoilLayers.Items.Clear();
            if (myInput != null && myInput.ListSoilLayers != null) {
                foreach (var layer in myInput.ListSoilLayers) {
                    var item = CreateSoilListViewItem(layer);
                    listViewSoilLayers.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// A ListViewItem already holds one sub-item for its own text, so SubItems[0] below is the
        /// item text and the eight added here follow it. The layer's SoilStrength and its
        /// SoilTypePrimary must be loaded, since their fields are read without null checks.
        /// </summary>
        internal static ListViewItem CreateSoilListViewItem(SoilLayer item) {
            var listViewItem = new ListViewItem {
                Tag = item,
                UseItemStyleForSubItems = true,
                SubItems = {new ListViewItem.ListViewSubItem(),
                            new ListViewItem.ListViewSubItem(),
                            new ListViewItem.ListViewSubItem(),
                            new ListViewItem.ListViewSubItem(),
                            new ListViewItem.ListViewSubItem(),
                            new ListViewItem.ListViewSubItem(),
                            new ListViewItem.ListViewSubItem(),
                            new ListViewItem.ListViewSubItem()
                }
            };
            listViewItem.SubItems[0].Text = item.LayerNum.ToString();
            // ThicknessCM is divided by 100 for display, so a value of 150 is shown as "1.5".
            listViewItem.SubItems[1].Text = (item.ThicknessCM / 100d).ToString();
            listViewItem.SubItems[2].Text = item.BaseDepth.ToString();
            listViewItem.SubItems[3].Text = item.SoilStrength.SoilTypePrimary.Name;
            listViewItem.SubItems[4].Text = item.SoilStrength.Name;
            listViewItem.SubItems[5].Text = item.SoilStrength.Cohesion.ToString();
            listViewItem.SubItems[6].Text = item.SoilStrength.FrictionAngle.ToString();
            listViewItem.SubItems[7].Text = item.SoilStrength.Density.ToString();

            return listViewItem;
        }

        /// <summary>
        /// Pass false when the caller sets the results panel itself, as DisplayNodeDetails does;
        /// true re-checks whether the shown output still belongs to the current inputs.
        /// </summary>
        private void DetermineVisibleStateOfCalculateButton(bool checkOutputVisible) {
            // Check for *all* valid pole related inputs first
            // Include SoilOccurance, lack of which will possibly cause a crash
            CheckForValidInputs();

            // and check for result validity
            if (checkOutputVisible) {
                // The output is shown only if it was computed from inputs with the same key code.
                // For example, after a new criticality is chosen GetKeyCode can differ from the
                // stored InputHashCode, and the stale results are then hidden.
                if (myOutput != null && myOutput.InputHashCode == myInput.GetKeyCode()) {
                    panelOutput.Visible = true;
                }
                else {
                    panelOutput.Visible = false;
                }
            }
        }

        /// <summary>
        /// Saving needs only the mandatory ids; calculating also needs a usable soil profile, so
        /// the calculate check is reached only when the record can be saved.
        /// </summary>
        private bool CheckForValidInputs() {
            var result = false;

            // all entities mandatory for calculation
            var canSave = false;
            var canCalculate = false;
            if (CheckIsRecordValidToSave()) {
                canSave = true;
                if (CheckIsRecordValidToCalculate()) {
                    canCalculate = true;
                }
            }

            // hide calculation outputs and save button if needed
            btnSaveRecord.Visible = canSave;
            // The user-defined soil control is enabled under the same rule as saving.
            sbUserDefined.Enabled = canSave;
            btnCalculate.Visible = canCalculate;

            return result;
        }

        /// <summary>
        /// Checks pole, criticality etc - exclude things relating to calculation when user selects custom soil layers
        /// </summary>
        private bool CheckIsRecordValidToSave() {
            // The six mandatory ids must all be non-null; a missing soil occurrence is included
            // because the calculation depends on it.
            var isValid = false;
            if (myInput != null) {
                if (myInput.PoleID != null && myInput.PoleTypeID != null && myInput.CriticalityID != null &&
                    myInput.BackfillTypeID != null && myInput.SoilDataID != null &&
                    myInput.SoilOccurrenceID != null) {
                    isValid = true;
                }
            }

            // check no errors with coordinate inputs
            if (isValid) {
                // An empty error string from the error provider means the control has no error.
                // Any error text on easting or northing blocks saving, even when every id is set.
                if (errorProvider1.GetError(txtEasting) != string.Empty ||
                    errorProvider1.GetError(txtNorthing) != string.Empty) {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Checks user has entered soil layers -OR- a standard soil type is selected
        /// </summary>
        private bool CheckIsRecordValidToCalculate() {
            // myInput is used without a null check; this is only reached after
            // CheckIsRecordValidToSave has confirmed myInput is non-null.
            var isValid = false;
            if (!myInput.UseUserSoil) {
                // Standard soil needs a soil data id, and the id 166 is explicitly rejected for
                // calculation.
                if (myInput.SoilDataID != null && myInput.SoilDataID != 166) {
                    isValid = true;
                }
            }

            // if user is adding custom profile
            else {
                // at least one soil layer row
                if (listViewSoilLayers.Items.Count > 0) {
                    isValid = true;
                }
            }

            return isValid;
        }

        #region ***Calculation***

        /// <summary>
        /// Order matters here. The input is saved first so it has an id for the output link, then
        /// its references are loaded for the calculator. After the calculation the output is
        /// upserted, and finally the tree and display are refreshed.
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            using (var db = new FENRERA_DB()) {
                // SaveInputRecord commits the input, so it is stored even if a later step fails.
                SaveInputRecord(db);

                // Attempt export project to csv, ignoring any failure
                try {
                    var project = db.Projects.Find(myInput.ProjectID);
                    // The CSV export is best effort: any exception is swallowed so that
                    // calculation continues.
                    ExportProjectToCsv(DataInformation.ArchiveDirectory, project);
                }
                catch (Exception) {
                }

                // Soil information is required for constructing the FenreraCalculator
                // and again (at the bottom of the current function after calculation is performed) due to change in water table depth
                SoilSymbolOccurrence sso;
                // This first load passes the user's water table depth, because the calculator is
                // built from these layers.
                myInput.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(myInput, db, out sso, myInput.DepthToWaterTable);

                myInput.Pole = db.Poles.Find(myInput.PoleID);
                // The calculator needs the pole, its pole type and the backfill type as loaded
                // entities, not just their ids.
                myInput.Pole.PoleType = db.PoleTypes.Find(myInput.PoleTypeID);

                myInput.BackfillType = db.BackfillTypes.Find(myInput.BackfillTypeID);

                var fenreraCalc = new FenreraCalculator(new CalcIO(myInput, false));
                fenreraCalc.Initialise();
                myOutput = fenreraCalc.DoCalc();

                // Reload the soil layers when the derived water table depth is shallower than 40
                if (myInput.WaterTableDepthDerived < FenreraCalculator.MAX_LAYER_DEPTH) {
                    SoilSymbolOccurrence sso2;
                    myInput.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(myInput, db, out sso2);
                }

                // Stamps the output with the current input key so that
                // DetermineVisibleStateOfCalculateButton can later tell if the inputs have changed
                // since this calculation.
                myOutput.InputHashCode = myInput.GetKeyCode();

                // detach the soil layers so they are not saved
                foreach (var l in myInput.ListSoilLayers) {
                    // Soil layers are detached from the context so that SaveChanges does not
                    // insert or update them.
                    db.Entry(l).State = EntityState.Detached;
                }

                // Save the output
                var tempRecord = db.Outputs.Where(o => o.InputID == myInput.Id).FirstOrDefault();

                // At most one output is kept per input: an existing row is updated from the new
                // result, otherwise the new output is added.
                if (tempRecord != null) {
                    tempRecord.Update(myOutput);
                }
                else {
                    db.Outputs.Add(myOutput);
                }
                // The pole is refreshed from the database before saving, so that in-memory changes
                // made to it above, such as the assigned PoleType, are not written back.
                db.Entry(myInput.Pole).Reload();
                db.SaveChanges();
                // The required pole is looked up after saving so that the results view and its
                // warnings can use the full entity.
                myOutput.RequiredPole = db.Poles.Find(myOutput.RequiredPoleID);

                // For the output gui "Footing Detail" section
                var standardConstruction = db.StandardConstructions.Where(s =>
                    s.PoleTypeID == myInput.PoleTypeID && s.BackfillTypeID == myInput.BackfillTypeID).FirstOrDefault();
                if (standardConstruction != null) {
                    myInput.FootingDetail = standardConstruction.FootingDetail;
                }

                // Display the results
                DisplayResults(myOutput, myInput);

                // trigger re-creation of the projects tree, figure out what node to select in it, and display it
                LoadProjectsTree(myInput, null, null, false, false);

                // record that this input has been used to create the report
                UpdateCurrentlyDisplaying(db);
            }
            Cursor.Current = Cursors.Default;
        }

        private void SaveInputRecord(FENRERA_DB db) {
            if (myInput.Easting != null && myInput.Northing != null) {
                double lat, lon;
                // Latitude and longitude are updated only when both UTM coordinates are present
                // and the conversion reports success; otherwise any previous values remain.
                if (Utilities.ConvertCoordinates_UTMtoLatLong(myInput.Easting.Value, myInput.Northing.Value, out lat, out lon)) {
                    myInput.Latitude = lat;
                    myInput.Longtitude = lon;
                }
            }

            // Flag for an "Add" or "Update"
            if (myInput.NotSaved) {
                myInput.DateCreated = DateTime.Now;
                myInput.DateUpdated = DateTime.Now;
                db.Inputs.Add(myInput);
                myInput.NotSaved = false;
            }
            else {
                myInput.DateUpdated = DateTime.Now;
                db.Entry(myInput).State = EntityState.Modified;
            }
            // Save the changes
            db.SaveChanges();
        }

        #endregion ***Calculation***

        #region ***Main Menu***

        /// <summary>
        /// Each combo reset raises its SelectedIndexChanged handler when the selection actually
        /// changes, and that handler clears the matching ids in myInput. The output and the warning
        /// are dropped directly here.
        /// </summary>
        private void buttonClearFields_Click(object sender, EventArgs e) {
            comboPoleType.SelectedIndex = -1;
            txtPoleName.Text = string.Empty;
            diMinGlToTop.Value = 0;
            cbWaterTableDepth.Checked = false;
            comboGroundSlopes.SelectedIndex = -1;
            comboCriticality.SelectedIndex = -1;
            comboBackfill.SelectedIndex = -1;
            comboSoilCode.SelectedIndex = -1;
            myOutput = null;
            panelOutput.Visible = false;
            warningBox1.Visible = false;
        }

        /// <summary>
        /// Unlike the combo handlers, this has no myIgnoreControlChanges guard, so every text
        /// change, including ones made by code, is copied into myInput.
        /// </summary>
        private void txtPoleName_TextChanged(object sender, EventArgs e) {
            myInput.PoleName = txtPoleName.Text;
        }

        // Launch the settings form
        private void btnSettings_Click(object sender, EventArgs e) {
            FormSettings fs = new FormSettings();
            fs.ShowDialog();
        }

        #endregion ***Main Menu***

        #region ***Archive Export/Import***

        /// <summary>
        /// A user-invoked export asks for a folder, starting from the saved default location, and
        /// stops if the dialog is cancelled. Otherwise every project is written to the archive
        /// directory without prompting.
        /// </summary>
        private void ExportAllInputs(bool userInvoked) {
            var proceed = true;
            var exportDirectory = DataInformation.ArchiveDirectory;

            if (userInvoked) {
                exportDirectory = Settings.Default.DefaultExportLocation;

                // Ask the user for a location
                var exportFolder = new FolderBrowserDialog();

                exportFolder.Description = "Select Export Folder";
                if (!string.IsNullOrEmpty(exportDirectory)) {
                    exportFolder.SelectedPath = exportDirectory;
                }
                
                if (exportFolder.ShowDialog() == DialogResult.OK) {
                    exportDirectory = exportFolder.SelectedPath;
                } else {
                    proceed = false;
                }
            }

            if (proceed) {
                using (var db = new FENRERA_DB()) {
                    var listProjects = db.Projects.ToList();
                    foreach (var item in listProjects) {
                        ExportProjectToCsv(exportDirectory, item);
                    }
                }
            }
        }

        private bool ArchiveFilesDetected() {
            var result = false;
            // True when the archive directory holds at least one file of any kind.
            if (Directory.GetFiles(DataInformation.ArchiveDirectory).Length > 0) {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Each file in the archive directory is imported through one shared context. Afterwards,
        /// the tree is rebuilt around the first default input only when requested.
        /// </summary>
        private void ImportAllProjects(bool refreshTreeView) {
            var files = Directory.GetFiles(DataInformation.ArchiveDirectory);
            using (var db = new FENRERA_DB()) {
                foreach (var fileName in files) {
                    ImportFromFile(db, fileName, null);
                }
            }
            if (refreshTreeView) {
                var newInput = GetFirstDefaultInput();
                LoadProjectsTree(newInput, null, null, false, false);
            }
        }

        /// <summary>
        /// Returns true if at least one input from the file was saved; it returns false when
        /// parsing fails, the project cannot be created, or every input is skipped.
        /// </summary>
        private static bool ImportFromFile(FENRERA_DB db, string fileName, Project parentProject) {
            var isInputSaved = false;
            using (var sr = new StreamReader(fileName)) {
                var projectFile = new BatchImportParserV2(sr.ReadToEnd().ToCharArray(), db);
                if (projectFile.ParseFileData()) {
                    var errorSavingProject = false;
                    Project project = null;

                    // check for project existance
                    if (parentProject == null) {
                        var projectName = projectFile.ProjectName;

                        // The project is matched by name ignoring case, so an import named "Line
                        // A" reuses an existing "line a" project rather than creating a second
                        // one.
                        project = db.Projects.Where(p => String.Compare(p.Name, projectName, true) == 0).FirstOrDefault();
                        if (project == null) {
                            project = new Project();
                            project.Name = projectName;
                            project.DateCreated = DateTime.Today;
                            // The new project is saved at once because its generated id is needed
                            // as the ProjectID of each imported input.
                            try {
                                db.Projects.Add(project);
                                db.SaveChanges();
                            }
                            catch (Exception) {
                                errorSavingProject = true;
                            }
                        }
                    }
                    else {
                        project = parentProject;
                    }

                    if (!errorSavingProject) {
                        foreach (var input in projectFile.ParsedInputs) {
                            // check whether input with same name already exists - if so, don't save this one
                            var existingInput = db.Inputs.Where(i => i.ProjectID == project.Id && String.Compare(i.PoleName, input.PoleName, true) == 0).FirstOrDefault();
                            if (existingInput == null && !input.ImportError) {
                                // if easting & northing are both available, perform lat & long conversion
                                if (input.Easting != null && input.Northing != null) {
                                    double lat, lon;
                                    if (Utilities.ConvertCoordinates_UTMtoLatLong(input.Easting.Value, input.Northing.Value, out lat, out lon)) {
                                        input.Latitude = lat;
                                        input.Longtitude = lon;
                                    }
                                }
                                input.DateCreated = DateTime.Now;
                                input.ProjectID = project.Id;
                                // Each input is saved on its own. If one fails, it is detached so
                                // that later SaveChanges calls do not retry it, and the loop moves
                                // on to the next input.
                                try {
                                    db.Inputs.Add(input);
                                    db.SaveChanges();
                                    isInputSaved = true;
                                }
                                catch (Exception) {
                                    db.Entry(input).State = EntityState.Detached;
                                    continue;
                                }

                                // save user soil
                                if (input.UseUserSoil && input.ListUserSoilLayers != null) {
                                    foreach (var userSoilLayer in input.ListUserSoilLayers) {
                                        userSoilLayer.InputID = input.Id;
                                        db.UserSoilLayers.Add(userSoilLayer);
                                    }
                                    db.SaveChanges();
                                }
                            }
                        }
                    }
                }
            }
            return isInputSaved;
        }

        #endregion ***Archive Export/Import***

        #region ***Export Project to CSV***

        /// <summary>
        /// Builds the file name from the project name and writes the text produced by
        /// FenreraExport. Nothing is written when the export returns null, and write errors are
        /// ignored.
        /// </summary>
        private static void ExportProjectToCsv(string exportDirectory, Project item) {
            var fileName = item.Name;

            // strip invalid characters from the filename component
            var invalidFilenameChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()) + ",";
            for (var i = 0; i < invalidFilenameChars.Length; i++) {
                var invalidChar = invalidFilenameChars[i];
                fileName = fileName.Replace(invalidChar, '_');
            }

            // generate the entire csv export file
            fileName = "FENRERA Export - " + fileName + ".csv";
            var filePath = exportDirectory + "\\" + fileName;

            var fenreraExport = new FenreraExport(item);
            var fileData = fenreraExport.DoExport();
            if (fileData != null) {
                try {
                    File.WriteAllText(filePath, fileData);
                }
                catch (Exception) {

                }
            }
        }

        #endregion ***Export Project to CSV***

        #region ***Project/Inputs Tree***

        private void toolStripMenuAddInput_Click(object sender, EventArgs e) {
            var selectedNode = treeViewProjects.SelectedNode;
            // Expanding a node rebuilds its children in BeforeExpand, so a collapsed project is
            // expanded with myAddTempNode set. BeforeExpand then adds the new node after the
            // reload, and AfterExpand selects it.
            if (selectedNode.Expanded) {
                var newNode = AddInputNode(selectedNode);
                treeViewProjects.SelectedNode = newNode;
            }
            else {
                myAddTempNode = true;
                selectedNode.Expand();
            }
        }

        /// <summary>
        /// Creates an unsaved input under a project node and shows it in the editor; it returns
        /// null when the node is not a project. NotSaved makes the first SaveInputRecord add it as
        /// a new row.
        /// </summary>
        private Node AddInputNode(Node selectedNode) {
            Node newNode = null;
            var project = selectedNode.Tag as Project;
            if (project != null) {
                // create new input
                var input = new Input() {
                    PoleName = "Not Specified",
                    CheckUltimate = true,
                    UseUserSoil = false,
                    ProjectID = project.Id,
                    NotSaved = true
                };

                // create new tree node
                var node = new Node() {
                    Tag = input,
                    Text = input.PoleName,
                    Name = input.Id.ToString(),
                };
                selectedNode.Nodes.Add(node);
                newNode = node;

                // force display details
                panelOutput.Visible = false;
                DisplayNodeDetails(node);

                // During the expand path the new node is kept in myTempNode so that AfterExpand
                // can select it.
                if (myAddTempNode) {
                    myTempNode = node;
                }
            }
            return newNode;
        }

        private void treeViewProjects_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e) {
            // Children are always cleared and reloaded from the project's Inputs, so the tree
            // reflects the current data on each expand.
            e.Node.Nodes.Clear();
            if (e.Node.Tag != null && e.Node.Tag.GetType() == typeof(Project)) {
                LoadInputsForProject(e.Node);
                if (myAddTempNode) {
                    AddInputNode(e.Node);
                }
            }
        }

        private void LoadInputsForProject(Node treeNode) {
            foreach (var item in (treeNode.Tag as Project).Inputs) {
                // create the input node
                var node = CreateInputNode(item);
                treeNode.Nodes.Add(node);

                // A pending mySelectedInputId is matched against the loaded inputs. The matching
                // node is kept for AfterExpand to select, and the id is cleared so that it is
                // applied only once.
                if (mySelectedInputId != null) {
                    if (item.Id == mySelectedInputId.Value) {
                        // if the user has added a new input, we need to remember where the "select it" request came from
                        // and clear it. we are about to select it now
                        mySelectedNode = node;
                        mySelectedInputId = null;
                    }
                }
            }
        }

        private void treeViewProjects_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e) {
            var node = e.Node;
            DisplayNodeDetails(node);
        }

        /// <summary>
        /// Only nodes tagged with an Input are handled; project nodes do nothing here.
        /// </summary>
        private void DisplayNodeDetails(Node node) {
            // Check to see if we have an input record
            if (node.Tag != null) {
                var input = node.Tag as Input;
                if (input != null) {
                    // hide the output panel until a valid output is confirmed
                    panelOutput.Visible = false;
                    myInput = input;

                    // remember the project the input belongs to
                    if (node.Parent != null && node.Parent.Tag != null) {
                        myProject = node.Parent.Tag as Project;
                    }

                    PopulateFieldsFromMyInput();
                    // false leaves the output panel hidden; it is shown later only if a valid
                    // output is found and displayed.
                    DetermineVisibleStateOfCalculateButton(false);

                    using (var db = new FENRERA_DB()) {
                        // .Include() gets Input details as well as related Outputs & BackfillType of that Input
                        myInput = (from i in db.Inputs.Include(i => i.Outputs).Include(i => i.BackfillType) where i.Id == myInput.Id select i).FirstOrDefault();
                        if (myInput != null) {
                            // Only user-defined soil layers are loaded here; standard soil layers
                            // are loaded when an occurrence is chosen or during calculation.
                            if (myInput.UseUserSoil) {
                                SoilSymbolOccurrence sso;
                                myInput.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(myInput, db, out sso);
                            }

                            // Results are displayed only when ValidOutput returns an output, after
                            // loading the required pole and footing detail that DisplayResults
                            // uses.
                            myOutput = myInput.ValidOutput();
                            if (myOutput != null) {
                                myOutput.RequiredPole = db.Poles.Find(myOutput.RequiredPoleID);

                                // For the output gui "Footing Detail" section
                                var standardConstruction = db.StandardConstructions.Where(s =>
                                    s.PoleTypeID == myInput.PoleTypeID && s.BackfillTypeID == myInput.BackfillTypeID).FirstOrDefault();
                                if (standardConstruction != null) {
                                    myInput.FootingDetail = standardConstruction.FootingDetail;
                                }

                                DisplayResults(myOutput, myInput);
                            }
                        }
                        else {
                            myInput = input;
                        }
                    }
                }
            }
        }


        private Node CreateInputNode(Input input) {
            var newInputNode = new Node() {
                Text = input.PoleName,
                Name = input.Id.ToString(),
                Tag = input,
                ContextMenu = contextMenuStripInput
            };
            return newInputNode;
        }

        /// <summary>
        /// A node added through the expand path takes priority over a node remembered by
        /// LoadInputsForProject. Both markers are cleared after every expand so that they do not
        /// carry over to the next one.
        /// </summary>
        private void treeViewProjects_AfterExpand(object sender, AdvTreeNodeEventArgs e) {
            if (myAddTempNode && myTempNode != null) {
                treeViewProjects.SelectedNode = myTempNode;
            }
            else if (mySelectedNode != null) {
                treeViewProjects.SelectedNode = mySelectedNode;
            }
            myAddTempNode = false;
            myTempNode = null;

            // The initial input is displayed only once, and only when the remembered node is the
            // input whose id is pending; otherwise the id stays pending for a later expand.
            if (myInitialDisplayInputId != null) {
                if (mySelectedNode != null && mySelectedNode.Tag is Input && (mySelectedNode.Tag as Input).Id == myInitialDisplayInputId.Value) {
                    DisplayNodeDetails(mySelectedNode);
                    myInitialDisplayInputId = null;
                }
            }
            mySelectedNode = null;
        }

        #endregion ***Project/Inputs Tree***

        #region ***Results Display***

        /// <summary>
        /// Fills the three result views first, then picks at most one warning. A missing required
        /// pole shows warning1 and stops there. A required pole different from the requested one
        /// shows warning3 for pole type id 1 with Concrete14MPa backfill, otherwise warning2. When
        /// neither applies, that same pole type and backfill pair still gets the extra message.
        /// </summary>
        private void DisplayResults(Output output, Input input) {
            warningBox1.Visible = false;
            panelOutput.Dock = DockStyle.Fill;
            panelOutput.Visible = true;
            PopulateResultsListView1(output, input.FootingDetail);
            PopulateResultsDataGridView(output);
            PopulateResultsListView2(output);

            // The warning texts use HTML-style markup, which the warning box renders.
            string warning1 = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<b>Warning</b>&nbsp;&nbsp;A \"Valid Pole\" could not be detected. Review the \"Input Requirements\" carefully";
            string warning2 = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<b>Warning</b>&nbsp;&nbsp;The \"Required Pole\" is larger than the \"Requested Pole\". Review the \"Required Pole\" details carefully";
            string warning2_ExtraMessage = "&nbsp;&nbsp;<b>Warning</b>&nbsp;&nbsp;Timber poles with Concrete backfill shouldn't be used unless approved by Tx && Distribution Mains Engineering.";
            string warning3 = "&nbsp;&nbsp;<b>Warning</b>&nbsp;&nbsp;The \"Required Pole\" is larger than the \"Requested Pole\". Review the \"Required Pole\" details carefully<br/>&nbsp;&nbsp;<b>Note also: </b>Timber poles with Concrete backfill shouldn't be used unless approved by Tx && Distribution Mains Engineering.";

            if (output != null) {
                // Required pole not detected
                if (output.RequiredPole == null) {
                    warningBox1.Text = warning1;
                    warningBox1.Visible = true;
                    return;
                }

                //if user input and required are different
                if (output.RequiredPoleID != input.PoleID) {
                    warningBox1.Visible = true;
                    // input.BackfillType is read only when PoleTypeID is 1, thanks to the
                    // short-circuit, so it must be loaded for such inputs; btnCalculate and
                    // DisplayNodeDetails both load it.
                    if (input.PoleTypeID == 1 && input.BackfillType.BackfillTypeEnum == BackfillTypeEnum.Concrete14MPa) {
                        warningBox1.Text = warning3;
                    }
                    else {
                        warningBox1.Text = warning2;
                    }
                    return;
                }


                if (input.PoleTypeID == 1 && input.BackfillType.BackfillTypeEnum == BackfillTypeEnum.Concrete14MPa) {
                    warningBox1.Visible = true;
                    warningBox1.Text = warning2_ExtraMessage;
                }
            }
        }


        #endregion

        #endregion
    }
}
