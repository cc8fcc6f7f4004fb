using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

namespace FENRERA_WinForms
{
    partial class FormMain
    {
        /// <summary>
        /// Creates the controls of the main window, lays them out (projects on the left, the pole input
        /// fields, the results, the data source at the bottom) and wires their events.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            dotNetBarManager1 = new DotNetBarManager();
            dockSite1 = new DockSite();
            dockSite2 = new DockSite();
            dockSite3 = new DockSite();
            dockSite4 = new DockSite();
            dockSite5 = new DockSite();
            dockSite6 = new DockSite();
            dockSite7 = new DockSite();
            dockSite8 = new DockSite();
            dockSite9 = new DockSite();
            bar1 = new Bar();
            bar2 = new Bar();
            bar3 = new Bar();
            bar4 = new Bar();
            bar5 = new Bar();
            bar6 = new Bar();
            bar7 = new Bar();
            panelDockContainer1 = new PanelDockContainer();
            panelDockContainer2 = new PanelDockContainer();
            panelDockContainer3 = new PanelDockContainer();
            panelDockContainer5 = new PanelDockContainer();
            panelDockContainer6 = new PanelDockContainer();
            panelDockContainer7 = new PanelDockContainer();
            panelDockContainerInputs = new PanelDockContainer();
            panelDockContainerNowShowing = new PanelDockContainer();
            dockContainerItem1 = new DockContainerItem();
            dockContainerItem2 = new DockContainerItem();
            dockContainerItem3 = new DockContainerItem();
            dockContainerItem4 = new DockContainerItem();
            dockContainerItem5 = new DockContainerItem();
            dockContainerItem6 = new DockContainerItem();
            dockContainerItem7 = new DockContainerItem();
            dockContainerItem8 = new DockContainerItem();
            buttonItem1 = new ButtonItem();
            elementStyle1 = new ElementStyle();
            nodeConnector1 = new NodeConnector();
            node1 = new Node();
            listView1 = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            label7 = new Label();
            label8 = new Label();
            label9 = new Label();
            label10 = new Label();
            label11 = new Label();
            label12 = new Label();
            label13 = new Label();
            label15 = new Label();
            label16 = new Label();
            label17 = new Label();
            label18 = new Label();
            label19 = new Label();
            lblNotSpecified = new Label();
            comboPoleType = new ComboBox();
            comboPole = new ComboBox();
            comboGroundSlopes = new ComboBox();
            comboCriticality = new ComboBox();
            comboBackfill = new ComboBox();
            comboSoilCode = new ComboBox();
            comboSoilOccurrence = new ComboBox();
            diMinGlToTop = new DoubleInput();
            diWaterTableDepth = new DoubleInput();
            txtPoleName = new TextBox();
            txtEasting = new TextBox();
            txtNorthing = new TextBox();
            textBox1 = new TextBox();
            cbWaterTableDepth = new CheckBox();
            panel1 = new Panel();
            panel2 = new Panel();
            panel4 = new Panel();
            panelOutput = new Panel();
            panelResults = new Panel();
            sbUserDefined = new SwitchButton();
            listViewSoilLayers = new ListViewEx();
            columnHeader5 = new ColumnHeader();
            columnHeader6 = new ColumnHeader();
            columnHeader7 = new ColumnHeader();
            columnHeader8 = new ColumnHeader();
            columnHeader9 = new ColumnHeader();
            columnHeader10 = new ColumnHeader();
            columnHeader11 = new ColumnHeader();
            columnHeader12 = new ColumnHeader();
            listViewResults1 = new ListViewEx();
            columnHeader13 = new ColumnHeader();
            columnHeader14 = new ColumnHeader();
            listViewResults2 = new ListViewEx();
            columnHeader15 = new ColumnHeader();
            columnHeader16 = new ColumnHeader();
            dgvResults = new DataGridViewX();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            Column5 = new DataGridViewTextBoxColumn();
            Column6 = new DataGridViewTextBoxColumn();
            outputBindingSource = new BindingSource(components);
            btnCalculate = new Button();
            btnSaveRecord = new Button();
            btnManageUserSoil = new Button();
            button1 = new Button();
            toolStrip1 = new ToolStrip();
            newProjectToolStripButton = new ToolStripButton();
            sortAToZToolStripButton = new ToolStripButton();
            sortZToAToolStripButton = new ToolStripButton();
            treeViewProjects = new AdvTree();
            txtCurrentPoleName = new TextBoxX();
            txtCurrentProject = new TextBoxX();
            labelX1 = new LabelX();
            labelX2 = new LabelX();
            labelX3 = new LabelX();
            warningBox1 = new WarningBox();
            errorProvider1 = new ErrorProvider(components);
            pictureBox1 = new PictureBox();
            contextMenuStripProject = new ContextMenuStrip(components);
            toolStripMenuAddInput = new ToolStripMenuItem();
            editProjectToolStripMenuItem = new ToolStripMenuItem();
            exportToolStripMenuItem = new ToolStripMenuItem();
            importCSVToolStripMenuItem = new ToolStripMenuItem();
            reportPDFToolStripMenuItem = new ToolStripMenuItem();
            certificationExportToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            batchCalculationToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            deleteProjectToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStripInput = new ContextMenuStrip(components);
            viewToolStripMenuItem = new ToolStripMenuItem();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            exportAllToolStripMenuItem = new ToolStripMenuItem();
            importAllToolStripMenuItem = new ToolStripMenuItem();
            resetDatabaseToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            exitToolStripMenuItem = new ToolStripMenuItem();
            toolsToolStripMenuItem = new ToolStripMenuItem();
            settingsToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            userGuideToolStripMenuItem = new ToolStripMenuItem();
            revisionHistoryToolStripMenuItem = new ToolStripMenuItem();
            aboutFenreraToolStripMenuItem = new ToolStripMenuItem();
            diMinGlToTop.BeginInit();
            diWaterTableDepth.BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvResults).BeginInit();
            SuspendLayout();
            //
            // Main menu
            //
            fileToolStripMenuItem.Text = "&File";
            exportAllToolStripMenuItem.Text = "Export All Projects (Backup)...";
            importAllToolStripMenuItem.Text = "Import All Projects (Restore)...";
            resetDatabaseToolStripMenuItem.Text = "Reset Database...";
            exitToolStripMenuItem.Text = "E&xit";
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { exportAllToolStripMenuItem, importAllToolStripMenuItem, resetDatabaseToolStripMenuItem, toolStripSeparator2, exitToolStripMenuItem });
            toolsToolStripMenuItem.Text = "&Tools";
            settingsToolStripMenuItem.Text = "&Settings...";
            toolsToolStripMenuItem.DropDownItems.Add(settingsToolStripMenuItem);
            helpToolStripMenuItem.Text = "&Help";
            userGuideToolStripMenuItem.Text = "User Guide";
            revisionHistoryToolStripMenuItem.Text = "Revision History...";
            aboutFenreraToolStripMenuItem.Text = "&About FENRERA...";
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { userGuideToolStripMenuItem, revisionHistoryToolStripMenuItem, aboutFenreraToolStripMenuItem });
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, toolsToolStripMenuItem, helpToolStripMenuItem });
            exportAllToolStripMenuItem.Click += ExportAllToolStripMenuItem_Click;
            importAllToolStripMenuItem.Click += ImportAllToolStripMenuItem_Click;
            resetDatabaseToolStripMenuItem.Click += ResetDatabaseToolStripMenuItem_Click;
            exitToolStripMenuItem.Click += ExitToolStripMenuItem_Click;
            settingsToolStripMenuItem.Click += settingsToolStripMenuItem_Click;
            userGuideToolStripMenuItem.Click += userGuideToolStripMenuItem_Click;
            revisionHistoryToolStripMenuItem.Click += RevisionHistoryToolStripMenuItem_Click;
            aboutFenreraToolStripMenuItem.Click += aboutFenreraToolStripMenuItem_Click;
            //
            // Context menus of the project and pole input nodes
            //
            toolStripMenuAddInput.Text = "Add Pole Input";
            editProjectToolStripMenuItem.Text = "Edit Project...";
            exportToolStripMenuItem.Text = "Export to CSV...";
            importCSVToolStripMenuItem.Text = "Import CSV...";
            reportPDFToolStripMenuItem.Text = "Report (PDF)...";
            certificationExportToolStripMenuItem.Text = "Certification Export...";
            batchCalculationToolStripMenuItem.Text = "Batch Calculation";
            deleteProjectToolStripMenuItem.Text = "Delete Project";
            contextMenuStripProject.Items.AddRange(new ToolStripItem[] { toolStripMenuAddInput, editProjectToolStripMenuItem, exportToolStripMenuItem, importCSVToolStripMenuItem, reportPDFToolStripMenuItem, certificationExportToolStripMenuItem, toolStripSeparator3, batchCalculationToolStripMenuItem, toolStripSeparator1, deleteProjectToolStripMenuItem });
            contextMenuStripProject.Opening += ContextMenuStripProject_Opening;
            toolStripMenuAddInput.Click += toolStripMenuAddInput_Click;
            editProjectToolStripMenuItem.Click += editProjectToolStripMenuItem_Click;
            exportToolStripMenuItem.Click += exportToolStripMenuItem_Click;
            importCSVToolStripMenuItem.Click += ImportCSVToolStripMenuItem_Click;
            reportPDFToolStripMenuItem.Click += reportPDFToolStripMenuItem_Click;
            certificationExportToolStripMenuItem.Click += certificationExportToolStripMenuItem_Click;
            batchCalculationToolStripMenuItem.Click += batchCalculationToolStripMenuItem_Click;
            deleteProjectToolStripMenuItem.Click += DeleteProjectToolStripMenuItem_Click;
            viewToolStripMenuItem.Text = "View";
            deleteToolStripMenuItem.Text = "Delete";
            contextMenuStripInput.Items.AddRange(new ToolStripItem[] { viewToolStripMenuItem, deleteToolStripMenuItem });
            viewToolStripMenuItem.Click += viewToolStripMenuItem_Click;
            deleteToolStripMenuItem.Click += deleteToolStripMenuItem_Click;
            //
            // Projects: tool strip and tree
            //
            newProjectToolStripButton.Text = "New Project";
            sortAToZToolStripButton.Text = "Sort A-Z";
            sortZToAToolStripButton.Text = "Sort Z-A";
            toolStrip1.Font = Font;
            toolStrip1.Items.AddRange(new ToolStripItem[] { newProjectToolStripButton, sortAToZToolStripButton, sortZToAToolStripButton });
            newProjectToolStripButton.Click += newProjectToolStripButton_Click;
            sortAToZToolStripButton.Click += sortAToZToolStripButton_Click;
            sortZToAToolStripButton.Click += sortZToAToolStripButton_Click;
            treeViewProjects.Dock = DockStyle.Fill;
            treeViewProjects.BeforeExpand += treeViewProjects_BeforeExpand;
            treeViewProjects.AfterExpand += treeViewProjects_AfterExpand;
            treeViewProjects.NodeDoubleClick += treeViewProjects_NodeDoubleClick;
            panelDockContainer7.Dock = DockStyle.Fill;
            panelDockContainer7.Controls.Add(treeViewProjects);
            panelDockContainer7.Controls.Add(toolStrip1);
            bar1.Text = "Projects";
            bar1.Dock = DockStyle.Fill;
            bar1.Controls.Add(panelDockContainer7);
            dockSite1.Dock = DockStyle.Left;
            dockSite1.Width = 230;
            dockSite1.Controls.Add(bar1);
            //
            // Now showing
            //
            labelX1.Text = "Now showing";
            labelX1.Font = new Font(Font, FontStyle.Bold);
            labelX1.SetBounds(8, 10, 100, 20);
            labelX2.Text = "Project";
            labelX2.SetBounds(115, 10, 55, 20);
            txtCurrentProject.ReadOnly = true;
            txtCurrentProject.SetBounds(170, 8, 260, 20);
            labelX3.Text = "Pole";
            labelX3.SetBounds(445, 10, 40, 20);
            txtCurrentPoleName.ReadOnly = true;
            txtCurrentPoleName.SetBounds(485, 8, 220, 20);
            panelDockContainerNowShowing.Dock = DockStyle.Fill;
            panelDockContainerNowShowing.Controls.AddRange(new Control[] { labelX1, labelX2, txtCurrentProject, labelX3, txtCurrentPoleName });
            bar7.Text = "Now Showing";
            bar7.Dock = DockStyle.Top;
            bar7.Height = 58;
            bar7.Controls.Add(panelDockContainerNowShowing);
            //
            // Pole input fields
            //
            PlaceField(label1, "Pole Type", comboPoleType, 10);
            PlaceField(label2, "Pole", comboPole, 38);
            PlaceField(label3, "Pole Name", txtPoleName, 66);
            PlaceField(label4, "Min. GL to Top (m)", diMinGlToTop, 94);
            PlaceField(label5, "Water Table Depth (m)", diWaterTableDepth, 122);
            PlaceField(label6, "Ground Slope (°)", comboGroundSlopes, 150);
            PlaceField(label7, "Criticality", comboCriticality, 178);
            PlaceField(label8, "Backfill", comboBackfill, 206);
            PlaceField(label11, "Soil Code", comboSoilCode, 248);
            PlaceField(label12, "Soil Occurrence", comboSoilOccurrence, 276);
            PlaceField(label18, "Easting", txtEasting, 318);
            PlaceField(label19, "Northing", txtNorthing, 346);
            label9.Text = "Soil";
            label9.Font = new Font(Font, FontStyle.Bold);
            label9.SetBounds(10, 232, 150, 16);
            label10.Text = "Position (UTM)";
            label10.Font = new Font(Font, FontStyle.Bold);
            label10.SetBounds(10, 302, 150, 16);
            diMinGlToTop.Width = diWaterTableDepth.Width = 90;
            diMinGlToTop.DisplayFormat = diWaterTableDepth.DisplayFormat = "0.00";
            diMinGlToTop.MinValue = diWaterTableDepth.MinValue = 0D;
            diMinGlToTop.MaxValue = diWaterTableDepth.MaxValue = 100D;
            diMinGlToTop.Increment = diWaterTableDepth.Increment = 0.1D;
            cbWaterTableDepth.Text = "Specified";
            cbWaterTableDepth.SetBounds(265, 122, 80, 20);
            lblNotSpecified.Text = "Not Specified";
            lblNotSpecified.ForeColor = Color.Gray;
            lblNotSpecified.SetBounds(345, 125, 85, 16);
            comboGroundSlopes.Width = 90;
            label13.Text = "User defined soil";
            label13.SetBounds(0, 6, 150, 16);
            sbUserDefined.SetBounds(160, 2, 70, 22);
            btnManageUserSoil.Text = "Manage User Soil...";
            btnManageUserSoil.Visible = false;
            btnManageUserSoil.SetBounds(245, 0, 150, 26);
            panel1.SetBounds(10, 376, 420, 28);
            panel1.Controls.AddRange(new Control[] { label13, sbUserDefined, btnManageUserSoil });
            listViewSoilLayers.View = View.Details;
            listViewSoilLayers.FullRowSelect = true;
            listViewSoilLayers.SetBounds(10, 410, 420, 130);
            AddColumns(listViewSoilLayers, new[] { columnHeader5, columnHeader6, columnHeader7, columnHeader8, columnHeader9, columnHeader10, columnHeader11, columnHeader12 },
                new[] { "Layer", "Thickness (m)", "Base Depth (m)", "Soil Type", "Strength", "Cohesion (kPa)", "Friction Angle (°)", "Density (kN/m3)" }, 80);
            button1.Text = "Clear Fields";
            button1.SetBounds(0, 0, 100, 28);
            btnSaveRecord.Text = "Save Record";
            btnSaveRecord.Visible = false;
            btnSaveRecord.SetBounds(160, 0, 100, 28);
            btnCalculate.Text = "Calculate";
            btnCalculate.Visible = false;
            btnCalculate.SetBounds(270, 0, 100, 28);
            panel2.SetBounds(10, 548, 420, 30);
            panel2.Controls.AddRange(new Control[] { button1, btnSaveRecord, btnCalculate });
            panelDockContainerInputs.Dock = DockStyle.Fill;
            panelDockContainerInputs.AutoScroll = true;
            panelDockContainerInputs.Controls.AddRange(new Control[] { label9, label10, cbWaterTableDepth, lblNotSpecified, panel1, listViewSoilLayers, panel2 });
            bar5.Text = "Pole Inputs";
            bar5.Dock = DockStyle.Left;
            bar5.Width = 440;
            bar5.Controls.Add(panelDockContainerInputs);
            comboPoleType.SelectedIndexChanged += comboPoleType_SelectedIndexChanged;
            comboPole.SelectedIndexChanged += comboPole_SelectedIndexChanged;
            comboGroundSlopes.SelectedIndexChanged += comboGroundSlopes_SelectedIndexChanged;
            comboCriticality.SelectedIndexChanged += comboCriticality_SelectedIndexChanged;
            comboBackfill.SelectedIndexChanged += comboBackfill_SelectedIndexChanged;
            comboSoilCode.SelectedIndexChanged += comboSoilCode_SelectedIndexChanged;
            comboSoilOccurrence.SelectedIndexChanged += comboSoilOccurrence_SelectedIndexChanged;
            diMinGlToTop.ValueChanged += diMinGlToTop_ValueChanged;
            cbWaterTableDepth.CheckedChanged += cbWaterTableDepth_CheckedChanged;
            diWaterTableDepth.ValueChanged += diWaterTableDepth_ValueChanged;
            txtPoleName.TextChanged += txtPoleName_TextChanged;
            txtEasting.TextChanged += txtEasting_TextChanged;
            txtNorthing.TextChanged += txtNorthing_TextChanged;
            txtEasting.Validating += txtDouble_Validating;
            txtNorthing.Validating += txtDouble_Validating;
            sbUserDefined.ValueChanged += sbUserDefined_ValueChanged;
            btnManageUserSoil.Click += btnManageUserSoil_Click;
            button1.Click += buttonClearFields_Click;
            btnSaveRecord.Click += btnSaveRecord_Click;
            btnCalculate.Click += btnCalculate_Click;
            errorProvider1.ContainerControl = this;
            //
            // Results
            //
            warningBox1.Dock = DockStyle.Top;
            warningBox1.Height = 76;
            warningBox1.Visible = false;
            warningBox1.CloseClick += WarningBox1_CloseClick;
            listViewResults1.View = listViewResults2.View = View.Details;
            listViewResults1.Dock = listViewResults2.Dock = DockStyle.Top;
            listViewResults1.Height = 140;
            listViewResults2.Height = 80;
            AddColumns(listViewResults1, new[] { columnHeader13, columnHeader14 }, new[] { "Result", "Value" }, 200);
            AddColumns(listViewResults2, new[] { columnHeader15, columnHeader16 }, new[] { "Calculation", "Value" }, 200);
            AddRows(listViewResults1, "Required Pole", "Embedment Depth (m)", "Min. Auger Size (mm)", "Bending Moment (kNm)", "Calculator Version", "Footing Detail");
            AddRows(listViewResults2, "Calculation Date", "Calculated By");
            label15.Text = "Permanent";
            label16.Text = "Serviceability";
            label17.Text = "Ultimate";
            int left = 110;
            foreach (Label header in new[] { label15, label16, label17 })
            {
                header.TextAlign = ContentAlignment.MiddleCenter;
                header.SetBounds(left, 0, 150, 22);
                header.Paint += columnHeaderLabel_Paint;
                left += 150;
            }
            panel4.Dock = DockStyle.Top;
            panel4.Height = 22;
            panel4.Controls.AddRange(new Control[] { label15, label16, label17 });
            DataGridViewTextBoxColumn[] columns = { Column1, Column2, Column3, Column4, Column5, Column6 };
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i].HeaderText = i % 2 == 0 ? "Result" : "Limit";
                columns[i].Width = 75;
                columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dgvResults.Columns.AddRange(columns);
            dgvResults.AllowUserToAddRows = false;
            dgvResults.AllowUserToDeleteRows = false;
            dgvResults.ReadOnly = true;
            dgvResults.RowHeadersWidth = 110;
            dgvResults.Dock = DockStyle.Fill;
            dgvResults.RowPostPaint += dgvResults_RowPostPaint;
            panelResults.Dock = DockStyle.Top;
            panelResults.Height = 100;
            panelResults.Controls.Add(dgvResults);
            panelResults.Controls.Add(panel4);
            panelOutput.Dock = DockStyle.Fill;
            panelOutput.Visible = false;
            panelOutput.Controls.Add(listViewResults2);
            panelOutput.Controls.Add(panelResults);
            panelOutput.Controls.Add(listViewResults1);
            panelDockContainer5.Dock = DockStyle.Fill;
            panelDockContainer5.Controls.Add(panelOutput);
            panelDockContainer5.Controls.Add(warningBox1);
            bar6.Text = "Results";
            bar6.Dock = DockStyle.Fill;
            bar6.Controls.Add(panelDockContainer5);
            dockSite2.Dock = DockStyle.Fill;
            dockSite2.Controls.Add(bar6);
            dockSite2.Controls.Add(bar5);
            dockSite2.Controls.Add(bar7);
            //
            // Data source
            //
            textBox1.ReadOnly = true;
            textBox1.Dock = DockStyle.Fill;
            panelDockContainer2.Dock = DockStyle.Fill;
            panelDockContainer2.Controls.Add(textBox1);
            bar3.Text = "Data Source";
            bar3.Dock = DockStyle.Fill;
            bar3.Controls.Add(panelDockContainer2);
            dockSite3.Dock = DockStyle.Bottom;
            dockSite3.Height = 44;
            dockSite3.Controls.Add(bar3);
            //
            // FormMain
            //
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1260, 800);
            Controls.Add(dockSite2);
            Controls.Add(dockSite1);
            Controls.Add(dockSite3);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FENRERA - Pole Embedment Calculator";
            Load += FormMain_Load;
            diMinGlToTop.EndInit();
            diWaterTableDepth.EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvResults).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Puts a caption and its input field on one row of the pole input panel.
        /// </summary>
        private void PlaceField(Label label, string text, Control field, int top)
        {
            label.Text = text;
            label.SetBounds(10, top + 3, 130, 16);
            field.SetBounds(160, top, 250, 22);
            ComboBox combo = field as ComboBox;
            if (combo != null)
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            panelDockContainerInputs.Controls.Add(label);
            panelDockContainerInputs.Controls.Add(field);
        }

        /// <summary>
        /// Gives a details list its columns with their captions.
        /// </summary>
        private static void AddColumns(ListView listView, ColumnHeader[] headers, string[] captions, int width)
        {
            for (int i = 0; i < headers.Length; i++)
            {
                headers[i].Text = captions[i];
                headers[i].Width = width;
            }
            listView.Columns.AddRange(headers);
        }

        /// <summary>
        /// Adds one row a caption, each with an empty value cell for the code to fill.
        /// </summary>
        private static void AddRows(ListView listView, params string[] captions)
        {
            foreach (string caption in captions)
            {
                listView.Items.Add(new ListViewItem(new[] { caption, string.Empty }));
            }
        }
    }
}
