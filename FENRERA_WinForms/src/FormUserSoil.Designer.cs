namespace FENRERA_WinForms
{
  partial class FormUserSoil
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("None");
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUserSoil));
      this.buttonClose = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.labelInputName = new DevComponents.DotNetBar.LabelX();
      this.label1 = new System.Windows.Forms.Label();
      this.iiLayerNumber = new DevComponents.Editors.IntegerInput();
      this.comboSoilTypes = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.comboStrength = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.diThicknessM = new DevComponents.Editors.DoubleInput();
      this.listViewUserSoilLayers = new DevComponents.DotNetBar.Controls.ListViewEx();
      this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      ((System.ComponentModel.ISupportInitialize)(this.iiLayerNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.diThicknessM)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonClose
      // 
      this.buttonClose.Location = new System.Drawing.Point(371, 228);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(83, 34);
      this.buttonClose.TabIndex = 11;
      this.buttonClose.Text = "Cancel";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.Enabled = false;
      this.buttonOK.Location = new System.Drawing.Point(270, 228);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(83, 34);
      this.buttonOK.TabIndex = 10;
      this.buttonOK.Text = "Save";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonSave_Click);
      // 
      // labelInputName
      // 
      this.labelInputName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.labelInputName.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelInputName.Font = new System.Drawing.Font("MS Reference Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelInputName.Location = new System.Drawing.Point(0, 0);
      this.labelInputName.Name = "labelInputName";
      this.labelInputName.PaddingBottom = 10;
      this.labelInputName.PaddingLeft = 10;
      this.labelInputName.PaddingTop = 10;
      this.labelInputName.Size = new System.Drawing.Size(466, 33);
      this.labelInputName.TabIndex = 12;
      this.labelInputName.Text = "labelX1";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(103, 47);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(73, 13);
      this.label1.TabIndex = 14;
      this.label1.Text = "Layer Number";
      // 
      // iiLayerNumber
      // 
      this.iiLayerNumber.BackgroundStyle.Class = "DateTimeInputBackground";
      this.iiLayerNumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.iiLayerNumber.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this.iiLayerNumber.Location = new System.Drawing.Point(182, 44);
      this.iiLayerNumber.MaxValue = 100;
      this.iiLayerNumber.MinValue = 1;
      this.iiLayerNumber.Name = "iiLayerNumber";
      this.iiLayerNumber.ShowUpDown = true;
      this.iiLayerNumber.Size = new System.Drawing.Size(80, 20);
      this.iiLayerNumber.TabIndex = 15;
      this.iiLayerNumber.Value = 1;
      this.iiLayerNumber.ValueChanged += new System.EventHandler(this.iiLayerNumber_ValueChanged);
      // 
      // comboSoilTypes
      // 
      this.comboSoilTypes.FormattingEnabled = true;
      this.comboSoilTypes.Location = new System.Drawing.Point(182, 77);
      this.comboSoilTypes.Name = "comboSoilTypes";
      this.comboSoilTypes.Size = new System.Drawing.Size(121, 21);
      this.comboSoilTypes.TabIndex = 16;
      this.comboSoilTypes.SelectedIndexChanged += new System.EventHandler(this.comboSoilTypes_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(125, 80);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(51, 13);
      this.label2.TabIndex = 17;
      this.label2.Text = "Soil Type";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(129, 113);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(47, 13);
      this.label3.TabIndex = 19;
      this.label3.Text = "Strength";
      // 
      // comboStrength
      // 
      this.comboStrength.FormattingEnabled = true;
      this.comboStrength.Location = new System.Drawing.Point(182, 110);
      this.comboStrength.Name = "comboStrength";
      this.comboStrength.Size = new System.Drawing.Size(121, 21);
      this.comboStrength.TabIndex = 18;
      this.comboStrength.SelectedIndexChanged += new System.EventHandler(this.comboStrength_SelectedIndexChanged);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(103, 147);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(73, 13);
      this.label4.TabIndex = 20;
      this.label4.Text = "Thickness (m)";
      // 
      // diThicknessM
      // 
      this.diThicknessM.AllowEmptyState = false;
      this.diThicknessM.BackgroundStyle.Class = "DateTimeInputBackground";
      this.diThicknessM.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.diThicknessM.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this.diThicknessM.DisplayFormat = "0.0";
      this.diThicknessM.Increment = 1D;
      this.diThicknessM.Location = new System.Drawing.Point(182, 143);
      this.diThicknessM.MaxValue = 100D;
      this.diThicknessM.MinValue = 0D;
      this.diThicknessM.Name = "diThicknessM";
      this.diThicknessM.ShowUpDown = true;
      this.diThicknessM.Size = new System.Drawing.Size(65, 20);
      this.diThicknessM.TabIndex = 21;
      this.diThicknessM.ValueChanged += new System.EventHandler(this.diThicknessM_ValueChanged);
      // 
      // listViewUserSoilLayers
      // 
      this.listViewUserSoilLayers.Border.Class = "ListViewBorder";
      this.listViewUserSoilLayers.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.listViewUserSoilLayers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader1});
      this.listViewUserSoilLayers.DisabledBackColor = System.Drawing.Color.Empty;
      this.listViewUserSoilLayers.HideSelection = false;
      this.listViewUserSoilLayers.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
      this.listViewUserSoilLayers.Location = new System.Drawing.Point(12, 174);
      this.listViewUserSoilLayers.Name = "listViewUserSoilLayers";
      this.listViewUserSoilLayers.Size = new System.Drawing.Size(442, 47);
      this.listViewUserSoilLayers.TabIndex = 22;
      this.listViewUserSoilLayers.UseCompatibleStateImageBehavior = false;
      this.listViewUserSoilLayers.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader10
      // 
      this.columnHeader10.Text = "Cohesion (kPa)";
      this.columnHeader10.Width = 94;
      // 
      // columnHeader11
      // 
      this.columnHeader11.Text = "Friction Angle (°)";
      this.columnHeader11.Width = 100;
      // 
      // columnHeader12
      // 
      this.columnHeader12.Text = "Density (kN/m3)";
      this.columnHeader12.Width = 94;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Density Submerged (kN/m3)";
      this.columnHeader1.Width = 153;
      // 
      // FormUserSoil
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(466, 269);
      this.Controls.Add(this.listViewUserSoilLayers);
      this.Controls.Add(this.diThicknessM);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.comboStrength);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.comboSoilTypes);
      this.Controls.Add(this.iiLayerNumber);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.labelInputName);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonOK);
      this.Name = "FormUserSoil";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "User Soil Layer";
      ((System.ComponentModel.ISupportInitialize)(this.iiLayerNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.diThicknessM)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.Button buttonOK;
    private DevComponents.DotNetBar.LabelX labelInputName;
    private System.Windows.Forms.Label label1;
    private DevComponents.Editors.IntegerInput iiLayerNumber;
    private System.Windows.Forms.ComboBox comboSoilTypes;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox comboStrength;
    private System.Windows.Forms.Label label4;
    private DevComponents.Editors.DoubleInput diThicknessM;
    private DevComponents.DotNetBar.Controls.ListViewEx listViewUserSoilLayers;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private System.Windows.Forms.ColumnHeader columnHeader11;
    private System.Windows.Forms.ColumnHeader columnHeader12;
    private System.Windows.Forms.ColumnHeader columnHeader1;
  }
}
