/*
 * Runs the main window: at start-up it creates the per-user folders and data file, fills the
 * lookup combo boxes from the database, and builds the project tree with the default project
 * pulled to the top. One Input object, myInput, is the shared state. PopulateFieldsFromMyInput
 * copies it into the controls while myIgnoreControlChanges is set, and the change handlers copy
 * control values back into it only when that flag is clear. Each database read opens its own
 * short-lived context inside a using block, so entities kept in combo boxes and tree nodes outlive
 * the context that loaded them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using FENRERA.DataContexts;
using FENRERA.Entities;
using FENRERA.Utilities;
using FENRERA.Calculator;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using FENRERA_WinForms.Properties;
using System.IO;
using System.Configuration;
using System.Data.Entity;
using Dravirix.Windows.Forms;
using System.Threading;


namespace FENRERA_WinForms
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// The record being edited and displayed. Initialise replaces it with a fresh Input,
        /// PopulateFieldsFromMyInput reads it into the controls, and the change handlers write
        /// control values back into it.
        /// </summary>
        private Input myInput;
        private Output myOutput;
        private Project myProject;
        /// <summary>
        /// Guard flag set while code fills the controls. Setting Text, Value or Checked raises the
        /// same change events a user does, so without this flag each handler would write partly
        /// loaded values back into myInput.
        /// </summary>
        private bool myIgnoreControlChanges;

        /// <summary>
        /// Set by the constructor when the default project has no inputs at all.
        /// </summary>
        private bool myAddTempNode = false;
        private Node myTempNode, mySelectedNode;

        /// <summary>
        /// mySelectedInputId is recorded by LoadProjectsTree when it expands the project of a given
        /// input. myInitialDisplayInputId is the first input of the default project, found at
        /// start-up, and stays null if there is none.
        /// </summary>
        private int? mySelectedInputId, myInitialDisplayInputId;

        private IContainer components;
        private DotNetBarManager dotNetBarManager1;
        private DockSite dockSite4;
        private DockSite dockSite9;
        private Bar bar3;
        private PanelDockContainer panelDockContainer2;
        private DockContainerItem dockContainerItem2;
        private DockSite dockSite1;
        private DockSite dockSite2;
        private DockSite dockSite3;
        private DockSite dockSite5;
        private DockSite dockSite6;
        private DockSite dockSite7;
        private DockSite dockSite8;
        private Bar bar4;
        private PanelDockContainer panelDockContainer3;
        private DockContainerItem dockContainerItem3;
        private Bar bar5;
        private PanelDockContainer panelDockContainerInputs;
        private DockContainerItem dockContainerItem4;
        private Bar bar6;
        private PanelDockContainer panelDockContainer5;
        private DockContainerItem dockContainerItem5;
        private Bar bar1;
        private DockContainerItem dockContainerItem1;
        private PanelDockContainer panelDockContainer1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private DockContainerItem dockContainerItem6;
        private PanelDockContainer panelDockContainer6;
        private Label label1;
        private ComboBox comboPoleType;
        private Label label2;
        private ComboBox comboPole;
        private Label label4;
        private DoubleInput diMinGlToTop;
        private Label label3;
        private TextBox txtPoleName;
        private CheckBox cbWaterTableDepth;
        private Label lblNotSpecified;
        private DoubleInput diWaterTableDepth;
        private Label label6;
        private ComboBox comboGroundSlopes;
        private Label label5;
        private Label label7;
        private ComboBox comboCriticality;
        private Label label8;
        private ComboBox comboBackfill;
        private Label label11;
        private ComboBox comboSoilCode;
        private Label label10;
        private Label label9;
        private Label label12;
        private ComboBox comboSoilOccurrence;
        private Panel panel1;
        private Label label13;
        private SwitchButton sbUserDefined;
        private ListViewEx listViewSoilLayers;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private Button btnCalculate;
        private Panel panel2;
        private BindingSource outputBindingSource;
        private ListViewEx listViewResults1;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ListViewEx listViewResults2;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private Panel panelOutput;
        private DataGridViewX dgvResults;
        private Panel panelResults;
        private Panel panel4;
        private Label label15;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private Label label16;
        private Label label17;
        private PanelDockContainer panelDockContainer7;
        private ToolStrip toolStrip1;
        private DockContainerItem dockContainerItem7;
        private ToolStripButton newProjectToolStripButton;
        private AdvTree treeViewProjects;
        private Node node1;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;
        private ContextMenuStrip contextMenuStripProject;
        private ToolStripMenuItem toolStripMenuAddInput;
        private Button button1;
        private Bar bar7;
        private PanelDockContainer panelDockContainerNowShowing;
        private TextBoxX txtCurrentPoleName;
        private LabelX labelX3;
        private TextBoxX txtCurrentProject;
        private LabelX labelX2;
        private LabelX labelX1;
        private DockContainerItem dockContainerItem8;
        private Bar bar2;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutFenreraToolStripMenuItem;
        private ButtonItem buttonItem1;
        private Button btnManageUserSoil;
        private Button btnSaveRecord;
        private ContextMenuStrip contextMenuStripInput;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem editProjectToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripButton sortAToZToolStripButton;
        private ToolStripButton sortZToAToolStripButton;
        private Label label19;
        private TextBox txtNorthing;
        private Label label18;
        private TextBox txtEasting;
        private ErrorProvider errorProvider1;
        private ToolStripMenuItem reportPDFToolStripMenuItem;
        private WarningBox warningBox1;
        private ToolStripMenuItem exportAllToolStripMenuItem;
        private ToolStripMenuItem importAllToolStripMenuItem;
        private ToolStripMenuItem deleteProjectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem importCSVToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem resetDatabaseToolStripMenuItem;
        private ToolStripMenuItem revisionHistoryToolStripMenuItem;
        private TextBox textBox1;
        private ToolStripMenuItem userGuideToolStripMenuItem;
        private ToolStripMenuItem certificationExportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem batchCalculationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private PictureBox pictureBox1;


        public FormMain()
        {
          

            // Controls must exist before the later steps fill combo boxes and tree nodes, so this
            // call comes first.
            InitializeComponent();
            
            // Check if the data already exists or needs to be initialised.
            ManageDataSources();                        
            // Runs after ManageDataSources, so the folders and data file are in place before
            // Initialise opens a database context to read the lookup tables.
            Initialise();


            CreateResultsDataGridViewRows();

            // Get the first Input from the default project.
            Input firstInput = GetFirstDefaultInput();

            // The id is kept only when the default project has at least one input. Otherwise it
            // stays null and the temporary-node path below is taken instead.
            if (firstInput != null)
            {
                myInitialDisplayInputId = firstInput.Id;
            }

            // Load projects treeview.
            Node defaultProjectNode = LoadProjectsTree(firstInput, null, null, false);

            // Check that there are any projects to display and define the first node if not.
            if (firstInput == null)
            {
                // With no input to show, the default project node is opened so its contents are
                // visible straight away. This uses the node returned by LoadProjectsTree for the
                // project with Id 1.
                myAddTempNode = true;
                defaultProjectNode.Expand();
            }
        }

        /// <summary>
        /// Returns the first input of the project whose Id equals DataInformation.DefaultProjectId,
        /// or null when that project is missing or has no inputs. Include loads the Inputs
        /// collection inside the using block, so it can still be read after the context is
        /// disposed.
        /// </summary>
        Input GetFirstDefaultInput()
        {
            Input input = null;

            // Get the first input from the default project.
            using (FENRERA_DB dataBase = new FENRERA_DB())
            {
                Project project = dataBase.Projects.Include(p => p.Inputs).FirstOrDefault(p => p.Id == DataInformation.DefaultProjectId);
                if (project != null && project.Inputs.Count > 0)
                {
                    // First() takes the first element of the loaded collection. No ordering is
                    // applied, so this is whatever order the query returned.
                    input = project.Inputs.First();
                }
            }

            return input;
        }

        /// <summary>
        /// Runs when the form is loading, after the constructor has already built the data, combo
        /// lists and tree.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Called on the soil layer list header before the form is shown.
            listViewSoilLayers.ResetHeaderHandler();

             panelDockContainerNowShowing.Style.BackColor1.Color = Color.WhiteSmoke;

            // Show Splash
             
            SplashForm.ShowSplash("2025");
            // The UI thread is blocked for 3000 ms while the splash is up. Activate then brings
            // the main form to the front once the splash is closed.
            Thread.Sleep(3000);
            SplashForm.CloseSplash();
            Activate();

            // Reads the "StandardDatabase" entry from the application configuration and shows it
            // in textBox1. The indexer returns null for a missing entry, so reading
            // ConnectionString then throws a NullReferenceException.
            string connection = ConfigurationManager.ConnectionStrings["StandardDatabase"].ConnectionString;
            textBox1.Text = connection;
        }


        /// <summary>
        /// Creates each application folder only when it is absent. Directory.CreateDirectory
        /// already does nothing for an existing folder, but the Exists test also makes the
        /// access-rule step below run only on the run that first creates AppDataDirectory.
        /// </summary>
        private void ManageDataSources()
        {
            if (!Directory.Exists(DataInformation.AppDirectory))
            {
                Directory.CreateDirectory(DataInformation.AppDirectory);
            }

            if (!Directory.Exists(DataInformation.AppDataDirectory))
            {
                DirectoryInfo directory = Directory.CreateDirectory(DataInformation.AppDataDirectory);
                // Access rules exist only on Windows; elsewhere the folder keeps the user's rights.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    bool modified = false;
                    DirectorySecurity directorySecurity = directory.GetAccessControl();
                    // Gives the built-in Users group Modify rights on the data folder. No
                    // inheritance flags are passed, so the rule is set on the folder entry itself.
                    AccessRule accessRule = new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.Modify, AccessControlType.Allow);
                    // Merges the rule into the folder's existing rules rather than replacing them.
                    // The out value reports whether anything changed and is not used here.
                    directorySecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out modified);
                    directory.SetAccessControl(directorySecurity);
                }
            }

            if (!Directory.Exists(DataInformation.LicenceDirectory))
            {
                Directory.CreateDirectory(DataInformation.LicenceDirectory);
            }

            if (!Directory.Exists(DataInformation.TempDirectory))
            {
                Directory.CreateDirectory(DataInformation.TempDirectory);
            }

            if (!Directory.Exists(DataInformation.ArchiveDirectory))
            {
                Directory.CreateDirectory(DataInformation.ArchiveDirectory);
            }

            if (!Directory.Exists(DataInformation.DeletedDirectory))
            {
                Directory.CreateDirectory(DataInformation.DeletedDirectory);
            }

            
           
            // Set the default data files.
            if (!File.Exists(DataInformation.DataFilePath))
            {
                // The source path is taken from the executable's folder, not the process's
                // current directory. The copy only happens when the target is absent, so an
                // existing data file is never overwritten.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", DataInformation.DataFileNameRO), DataInformation.DataFilePath);

                // If there are any archive files then import them as the file has just been updated.
                try
                {
                    // Archive import runs only on the path where the data file was just copied in.
                    // A run that finds an existing data file never reaches this check.
                    if (ArchiveFilesDetected())
                    {
                        // Only an OK button is offered, so the import below depends on the dialog
                        // returning OK.
                        DialogResult result = MessageBox.Show("New Database version detected.\r\n\n" +
                                                                "All projects saved in the previous version will be imported but " +
                                                                "re-calculations will need to be manually invoked if required.\r\n\n" +
                                                                "IMPORTANT : Any re-calculated output values will be the same as presented in " +
                                                                "the previous version."
                                                                , "Dravirix FENRERA - New Database version detected"
                                                                , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            // Brings in projects from the archive folder into the newly copied
                            // data file.
                            ImportAllProjects(false);
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        
        /// <summary>
        /// Resets myInput to a new Input with CheckUltimate set, then refills the five lookup combo
        /// boxes from one database context. The combo items are the entity objects themselves, so
        /// the handlers can cast SelectedItem straight back to the entity type.
        /// </summary>
        private void Initialise()
        {
            myInput = new Input();
            myInput.CheckUltimate = true;

            // Each combo box is cleared first so that calling this method again does not leave
            // duplicate entries. comboPole and comboSoilOccurrence are not filled here; they are
            // filled later from the chosen pole type and soil.
            comboPoleType.Items.Clear();
            comboGroundSlopes.Items.Clear();
            comboCriticality.Items.Clear();
            comboBackfill.Items.Clear();
            comboSoilCode.Items.Clear();

            // ToList inside each loop reads the whole table before any item is added to a combo
            // box.
            using (FENRERA_DB db = new FENRERA_DB())
            {
                // ***
                // Pole Types.
                // ***
                foreach (PoleType poleType in db.PoleTypes.ToList())
                {
                    comboPoleType.Items.Add(poleType);
                }

                // ***
                // Ground Slopes.
                // ***
                foreach (GroundSlope gndSlope in db.GroundSlopes.ToList())
                {
                    comboGroundSlopes.Items.Add(gndSlope);
                }
                // Default display text for the ground slope box. Whether an item is actually
                // selected depends on an item's displayed text matching "0".
                comboGroundSlopes.Text = "0";

                // ***
                // Criticalities.
                // ***
                foreach (Criticality cty in db.Criticalitys.ToList())
                {
                    comboCriticality.Items.Add(cty);
                }
                // Default display text for the criticality box, set in the same way as the ground
                // slope default above.
                comboCriticality.Text = "I";

                // ***
                // Backfill Types.
                // ***
                foreach (BackfillType backfillType in db.BackfillTypes.ToList())
                {
                    comboBackfill.Items.Add(backfillType);
                }

                // ***
                // Soil Types.
                // ***
                foreach (SoilData soilType in db.SoilDatas.OrderBy(s => s.Name).ToList())
                {
                    // Soil types are listed in name order. The other four lists keep the order the
                    // database returns.
                    comboSoilCode.Items.Add(soilType);
                }
            }
        }


        /// <summary>
        /// Rebuilds the whole project tree and returns the node for the project with Id 1, or null
        /// if that project is absent. When projectId is given, that project is found and either
        /// expanded (expandProjectNode) or just selected. Otherwise the project owning visibleInput
        /// is expanded and its input id is recorded. highlightFirstInput then selects the first
        /// child of the expanded node and shows its details.
        /// </summary>
        private Node LoadProjectsTree(Input visibleInput, int? projectId, bool? sortAsc = null, bool expandProjectNode = false, bool highlightFirstInput = false)
        {
            Node defaultProjectNode = null;
         

            // Every existing node is removed first, so nodes from earlier calls never remain
            // alongside the new ones.
            treeViewProjects.Nodes.Clear();
        
            

            using (FENRERA_DB db = new FENRERA_DB())
            {

                IQueryable<Project> projectsToAdd = db.Projects.Include(p => p.Inputs);
                // Ordering rule: null means newest first by DateCreated, true means names A to Z,
                // and false means names Z to A.
                if (sortAsc.HasValue)
                {
                    if (sortAsc.Value)
                        projectsToAdd = projectsToAdd.OrderBy(p => p.Name);
                    else
                        projectsToAdd = projectsToAdd.OrderByDescending(p => p.Name);
                }
                else
                {
                    projectsToAdd = projectsToAdd.OrderByDescending(p => p.DateCreated);
                }

                // Pull the default project forward (meant to be first).

                List<Project> projectList = projectsToAdd.ToList();
                // Find(1) returns the entity already loaded into this same context by ToList, so
                // Remove takes that object out of the list and Insert puts it back at index 0. For
                // example, a list of C, A, 1 becomes 1, C, A.
                Project defaultProject = db.Projects.Find(1);
                if (defaultProject != null)
                {
                    projectList.Remove(defaultProject);
                    projectList.Insert(0, defaultProject);
                }
                

                Node nodeToExpand = null;
                Node nodeTopParent = null;
                foreach (Project project in projectList)
                {
                    // Each project node shows the project name, stores the id text in Name and the
                    // Project entity in Tag, and shares one context menu.
                    Node parentNode = new Node();
                    parentNode.Text = project.Name;
                    parentNode.Name = project.Id.ToString();
                    parentNode.Tag = project;                                             
                    parentNode.ContextMenu = contextMenuStripProject;

                    // Add a dummy/temp node to the parent node.
                    Node childNode = new Node();
                    // An empty child is added so every project node has a child even before any
                    // input nodes are placed under it.
                    parentNode.Nodes.Add(childNode);

                    treeViewProjects.Nodes.Add(parentNode);


                    if (project.Id == 1)
                        defaultProjectNode = parentNode;

                    // A projectId argument takes priority: when it is given, visibleInput is
                    // ignored for choosing the node to expand.
                    if (projectId.HasValue)
                    {
                        if (project.Id == projectId.Value)
                        {
                            nodeTopParent = parentNode;

                            if (expandProjectNode)
                                nodeToExpand = parentNode;
                        }
                    }
                    else if (visibleInput != null)
                    {
                        // The input's ProjectID identifies its parent node. Recording the input id
                        // here lets other code know which input to pick out once the node is open.
                        if (project.Id == visibleInput.ProjectID)
                        {
                            nodeToExpand = parentNode;
                            mySelectedInputId = visibleInput.Id;
                        }
                    }
                }

                // Expanding takes precedence over plain selection. nodeTopParent is only used when
                // projectId matched but expandProjectNode was false.
                if (nodeToExpand != null)
                {
                    nodeToExpand.Expand();                

                    if(highlightFirstInput && nodeToExpand.Nodes.Count > 0)
                    {
                        // Nodes[0] is read after Expand, so it is the first child present once the
                        // node has been opened.
                        treeViewProjects.SelectedNode = nodeToExpand.Nodes[0];
                        DisplaySelectedNodeDetails();
                    
                    }
        

                    
                }
                else if (nodeTopParent != null)
                {
                    treeViewProjects.SelectedNode = nodeTopParent;
                }
            }

            // The constructor relies on this value to expand the default project when there is no
            // first input.
            return defaultProjectNode;
        }

        /// <summary>
        /// Copies every field of myInput into the form's controls, looking up names for stored ids
        /// in one database context. Unknown or missing ids leave the matching combo box with
        /// nothing selected. The soil layer list is also reloaded into myInput and redrawn, and the
        /// "now showing" boxes are refreshed.
        /// </summary>
        private void PopulateFieldsFromMyInput()
        {
            // Raised for the whole method and lowered at its end, so no change handler writes back
            // into myInput while the controls are being filled.
            myIgnoreControlChanges = true;

            warningBox1.Visible = false;

            using (FENRERA_DB db = new FENRERA_DB())
            {
                // ***
                // Pole Type .
                // ***
                if (myInput.PoleTypeID.HasValue)
                {
                    PoleType poleType = db.PoleTypes.Find(myInput.PoleTypeID.Value);

                    // An id that no longer exists in the table shows empty text rather than
                    // failing.
                    comboPoleType.Text = poleType != null ? poleType.Name : string.Empty;

                    // Add/Update the list of Pole Types (with the relevant Poles above).
                    if (poleType != null)
                    {
                        // The pole list is rebuilt for this pole type before a pole is chosen, so
                        // comboPole only offers poles of the stored type.
                        comboPole.Text = string.Empty;
                        comboPole.Items.Clear();
                        foreach (Pole pole in db.Poles.Where(p => p.PoleTypeID == poleType.Id).ToList())
                        {
                            comboPole.Items.Add(pole);
                        }
                    }

                    // Set the Pole combo box entry as per the myInput.
                    if (myInput.PoleID.HasValue)
                    {
                        Pole pole = db.Poles.Find(myInput.PoleID.Value);

                        comboPole.Text = pole != null ? pole.Designation : string.Empty;
                    }
                    else
                    {
                        // A pole type with no pole chosen leaves the rebuilt list in place but
                        // selects nothing.
                        comboPole.SelectedIndex = -1;
                    }
                }
                else
                {
                    // Without a pole type, both pole boxes are emptied, because the pole list
                    // depends on the type.
                    comboPoleType.SelectedIndex = -1;
                    comboPole.SelectedIndex = -1;
                    comboPole.Items.Clear();
                }

                // ***
                // Pole Name.
                // ***
                txtPoleName.Text = myInput.PoleName;

                // ***
                // Min Distance from Ground Line to Top.
                // ***
                diMinGlToTop.Value = myInput.MinDistanceGroundlineToTop;

                // ***
                // Depth to Water Table.
                // ***
                if (myInput.DepthToWaterTable.HasValue)
                {
                    // A stored depth ticks the checkbox. A null depth shows 0.0 unticked, and
                    // lblNotSpecified then tells the user no depth is set.
                    diWaterTableDepth.Value = myInput.DepthToWaterTable.Value;
                    cbWaterTableDepth.Checked = true;
                }
                else
                {
                    diWaterTableDepth.Value = 0.0;
                    cbWaterTableDepth.Checked = false;
                }
                lblNotSpecified.Visible = !cbWaterTableDepth.Checked;


                // ***
                // Ground Slopes.
                // ***
                comboGroundSlopes.Text = myInput.GroundSlope.ToString();

                // ***
                // Position.
                // ***
                txtEasting.Text = string.Empty;
                txtNorthing.Text = string.Empty;
                // Stored positions are latitude and longitude, but the boxes show easting and
                // northing. Both boxes stay empty if either coordinate is null or the conversion
                // returns false.
                if (myInput.Latitude.HasValue && myInput.Longtitude.HasValue)
                {
                    double easting, northing;
                    if (Utilities.ConvertCoordinates_LatLongToUTM(myInput.Latitude.Value, myInput.Longtitude.Value, out easting, out northing))
                    {
                        txtEasting.Text = easting.ToString();
                        txtNorthing.Text = northing.ToString();
                    }
                }


                // ***
                // Criticality.
                // ***
                if (myInput.CriticalityID.HasValue)
                {
                    Criticality criticality = db.Criticalitys.Find(myInput.CriticalityID.Value);
                    if (criticality != null)
                    {
                        comboCriticality.Text = criticality.Name;
                    }
                    else
                    { 
                        comboCriticality.SelectedIndex = -1;
                    }

                }
                else
                {
                    comboCriticality.SelectedIndex = -1;
                }


                // ***
                // Backfill Type.
                // ***
                if (myInput.BackfillTypeID.HasValue)
                {
                    BackfillType backfillType = db.BackfillTypes.Find(myInput.BackfillTypeID.Value);
                    if (backfillType != null)
                    {
                        comboBackfill.Text = backfillType.Name;
                    }
                    else
                    { 
                        comboBackfill.SelectedIndex = -1;
                    }
                }
                else
                {
                    comboBackfill.SelectedIndex = -1;
                }

                // ***
                // Soil Type / Soil Occurrences.
                // ***
                if (myInput.SoilDataID.HasValue)
                {
                    SoilData soilData = db.SoilDatas.Find(myInput.SoilDataID.Value);

                    if (soilData != null)
                    {
                        comboSoilCode.Text = soilData.Name;
                        comboSoilOccurrence.Text = string.Empty;
                        comboSoilOccurrence.Items.Clear();

                        // Loads the occurrences linked to this soil through its symbol-occurrence
                        // rows, then orders them with SoilOccurrence's default comparer before
                        // listing them.
                        List<SoilOccurrence> soilOccurrences = db.SoilDatas
                                                                .Where(sd => sd.Id == soilData.Id)
                                                                .SelectMany(r => r.SoilSymbolOccurrences.Select(sso => sso.SoilOccurrence))
                                                                .ToList();
                        soilOccurrences.Sort();
                        foreach (var item in soilOccurrences)
                        {
                            comboSoilOccurrence.Items.Add(item);
                        }

                        // Set the Soil Occurrence combo box entry as per the myInput.
                        if (myInput.SoilOccurrenceID.HasValue)
                        {
                            SoilOccurrence soilOccurrence = db.SoilOccurrences.Find(myInput.SoilOccurrenceID.Value);
                            if (soilOccurrence != null)
                            {
                                comboSoilOccurrence.Text = soilOccurrence.Name;
                            }
                            else
                            {
                                comboSoilOccurrence.SelectedIndex = -1;
                            }
                        }
                        else
                        {
                            comboSoilOccurrence.SelectedIndex = -1;
                        }
                    }
                    else
                    {
                        comboSoilCode.SelectedIndex = -1;
                        comboSoilOccurrence.Items.Clear();
                    }
                }
                else
                {
                    comboSoilCode.SelectedIndex = -1;
                    comboSoilOccurrence.Items.Clear();
                }

                // Update use user soil switch.
                sbUserDefined.Value = myInput.UseUserSoil;
                // The manage button is shown only while the user-defined soil switch is on.
                btnManageUserSoil.Visible = myInput.UseUserSoil;


                // Set soil layer data.
                SoilSymbolOccurrence ssOccurrence;
                // Refreshes myInput's layer list from the database for its current soil choice.
                // The out occurrence value is not used here.
                myInput.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(myInput, db, out ssOccurrence, null);
                PopulateSoilLayerListView();

                // Reuses the open context, so the project name lookup does not open a second one.
                UpdateCurrentlyDisplaying(db);
            }

            myIgnoreControlChanges = false;
        }


        /// <summary>
        /// Shows the pole name and project name of myInput in the status area. The project box
        /// shows "???" when ProjectID is null or the project is not found.
        /// </summary>
        private void UpdateCurrentlyDisplaying(FENRERA_DB db)
        {
            // ***
            // Pole Name.
            // ***
            txtCurrentPoleName.Text = myInput.PoleName;

            // ***
            // Project Name.
            // ***
            string projectName = "???";
            if (myInput.ProjectID.HasValue)
            {
                Project project = db.Projects.Find(myInput.ProjectID.Value);
                if (project != null)
                {
                    projectName = project.Name;
                }
            }

            txtCurrentProject.Text = projectName;
        }



        /// <summary>
        /// A new pole type rebuilds the pole list with only that type's poles. It also clears
        /// PoleID, because the earlier pole may belong to a different type. Clearing the type (no
        /// selection) sets PoleTypeID to null but leaves PoleID as it was.
        /// </summary>
        private void comboPoleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (myIgnoreControlChanges == false)
            {
                // Clear Pole List and fill with new data.
                comboPole.Items.Clear();
                PoleType poleType = comboPoleType.SelectedItem as PoleType;
                if (poleType != null)
                {
                    using (FENRERA_DB db = new FENRERA_DB())
                    {
                        foreach (Pole pole in db.Poles.Where(p => p.PoleTypeID == poleType.Id).ToList())
                        {
                            comboPole.Items.Add(pole);
                        }                        
                    }


                    // The navigation object is set to null and only the id is set, so myInput
                    // carries the new choice in PoleTypeID alone.
                    myInput.PoleType = null;
                    myInput.PoleTypeID = poleType.Id;

                    // Default to no pole selected.
                    myInput.Pole = null;
                    myInput.PoleID = null;
                }
                else
                {
                    myInput.PoleType = null;
                    myInput.PoleTypeID = null;
                }

                // Every handler that changes myInput ends with this same call, passing true.
                DetermineVisibleStateOfCalculateButton(true);                
            }
        }

        /// <summary>
        /// Stores the chosen pole's id, or null when nothing is selected. The Pole object on
        /// myInput is always cleared either way.
        /// </summary>
        private void comboPole_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (myIgnoreControlChanges == false)
            {
                Pole pole = comboPole.SelectedItem as Pole;
                if (pole != null)
                {
                    myInput.Pole = null;
                    myInput.PoleID = pole.Id;
                }
                else
                {
                    myInput.Pole = null;
                    myInput.PoleID = null;
                }

                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        private void diMinGlToTop_ValueChanged(object sender, EventArgs e)
        {
            if (myIgnoreControlChanges == false)
            {
                // Copies the editor's value straight into myInput. No range check is made here.
                myInput.MinDistanceGroundlineToTop = diMinGlToTop.Value;
                DetermineVisibleStateOfCalculateButton(true);
            }
        }

        /// <summary>
        /// The checkbox and the depth value both go through ProcessWaterTableDepthFields, so either
        /// change updates myInput the same way.
        /// </summary>
        private void cbWaterTableDepth_CheckedChanged(object sender, EventArgs e)
        {
            if (myIgnoreControlChanges == false)
            {
                ProcessWaterTableDepthFields();
            }
        }

        private void diWaterTableDepth_ValueChanged(object sender, EventArgs e)
        {
            if (myIgnoreControlChanges == false)
            {
                // Skipped while the form is being filled, for the same reason as the other
                // handlers.
                ProcessWaterTableDepthFields();
            }
        }
    }
}
