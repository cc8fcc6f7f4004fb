/*
 * Lets the user pick a soil type and strength code for one layer of an Input, shows the matching
 * strength properties, and saves a new or edited UserSoilLayer. The constructor stores the input,
 * the layer and the layer number, and Initialise loads every soil type.
 * PopulateControlsFromUserSoilLayer then fills the controls from an existing layer while
 * myIgnoreControlChanges stops the change handlers from acting. Choosing a soil type reloads the
 * strength codes, and choosing a code looks up one SoilStrength row and shows it in the list view.
 * Save is enabled only when that row is shown and the thickness is above zero. Each database
 * access opens its own short-lived context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;

namespace FENRERA_WinForms
{
  public partial class FormUserSoil : Form
  {
    private FENRERA.Entities.UserSoilLayer myUserSoilLayer;
    private FENRERA.Entities.Input myInput;
    /// <summary>
    /// When null, the layer number control keeps its designer default of 1.
    /// </summary>
    private int? myLayerNum;
    private FENRERA.Entities.SoilTypePrimary mySoilType;
    private FENRERA.Entities.SoilStrengthCode mySoilStrength;
    /// <summary>
    /// Set only while controls are filled from code, so the SelectedIndexChanged and ValueChanged
    /// handlers return early instead of clearing selections or re-evaluating Save.
    /// </summary>
    private bool myIgnoreControlChanges;

    public FormUserSoil(FENRERA.Entities.Input input, FENRERA.Entities.UserSoilLayer userSoilLayer, int? layerNum, string labelText)
    {
      InitializeComponent();
      myInput = input;
      myUserSoilLayer = userSoilLayer;
      myLayerNum = layerNum;
      Initialise();
      SetLabelText(labelText);
    }

    private void Initialise()
    {
      if (myLayerNum.HasValue)
        iiLayerNumber.Value = myLayerNum.Value;
      comboSoilTypes.Items.Clear();
      comboStrength.Items.Clear();
      using (var db = new FENRERA.DataContexts.FENRERA_DB())
      {
        foreach (var match in db.SoilTypePrimarys)
        {
          comboSoilTypes.Items.Add(match);
        }
      }
      PopulateControlsFromUserSoilLayer();
    }

    private void PopulateControlsFromUserSoilLayer()
    {
      myIgnoreControlChanges = true;
      if (myUserSoilLayer != null)
      {
        using (var db = new FENRERA.DataContexts.FENRERA_DB())
        {
          // The strength codes, the strength row and the thickness are restored only inside this
          // branch, so a layer without a soil type leaves those controls at their defaults.
          if (myUserSoilLayer.SoilTypePrimaryID.HasValue)
          {
            var soilType = db.SoilTypePrimarys.Find(myUserSoilLayer.SoilTypePrimaryID.Value);
            mySoilType = soilType;
            comboSoilTypes.Text = soilType.Name;
            comboStrength.Text = string.Empty;
            comboStrength.Items.Clear();
            var soilStrengthCodes = GetSoilStrengthCodesBySoilType(soilType.Id, db);
            foreach (var soilStrengthCode in soilStrengthCodes)
            {
              comboStrength.Items.Add(soilStrengthCode);
            }
            if (myUserSoilLayer.SoilStrengthCodeID.HasValue)
            {
              var soilStrengthCode = db.SoilStrengthCodes.Find(myUserSoilLayer.SoilStrengthCodeID.Value);
              mySoilStrength = soilStrengthCode;
              comboStrength.Text = soilStrengthCode.Name;
              var soilStrength = GetSoilStrengthsBySoilTypeAndStrengthCode(soilType.Id, soilStrengthCode.Id, db);
              if (soilStrength != null)
                PopulateListView(soilStrength);
            }
            diThicknessM.Value = myUserSoilLayer.ThicknessM;
          }
        }
      }
      myIgnoreControlChanges = false;
    }

    private void SetLabelText(string labelText)
    {
      labelInputName.Text = labelText;
    }

    private void comboSoilTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (myIgnoreControlChanges)
        return;
      // If a strength was selected, this raises comboStrength_SelectedIndexChanged, which empties
      // the list view and clears mySoilStrength before the codes for the new type are loaded.
      comboStrength.SelectedIndex = -1;
      comboStrength.Items.Clear();
      mySoilType = null;
      var soilType = comboSoilTypes.SelectedItem as FENRERA.Entities.SoilTypePrimary;
      if (soilType != null)
      {
        mySoilType = soilType;
        using (var db = new FENRERA.DataContexts.FENRERA_DB())
        {
          var soilStrengthCodes = GetSoilStrengthCodesBySoilType(soilType.Id, db);
          foreach (var soilStrengthCode in soilStrengthCodes)
          {
            comboStrength.Items.Add(soilStrengthCode);
          }
        }
      }
      DetermineEnabledStatusOfSaveButton();
    }

    /// <summary>
    /// Returns each distinct strength code used by SoilStrength rows of the given type, and an
    /// empty list when the id is null. Within one context EF hands back the same instance for the
    /// same key, so Contains removes repeats: rows (type 3, code A), (type 3, code A), (type 3,
    /// code B) give [A, B].
    /// </summary>
    private List<FENRERA.Entities.SoilStrengthCode> GetSoilStrengthCodesBySoilType(int? soilTypeId, FENRERA.DataContexts.FENRERA_DB db)
    {
      var soilStrengthCodes = new List<FENRERA.Entities.SoilStrengthCode>();
      if (soilTypeId.HasValue)
      {
        var matches = db.SoilStrengths.Include(s => s.SoilStrengthCode).Where(s => s.SoilTypePrimaryID == soilTypeId.Value);
        foreach (var match in matches)
        {
          var soilStrengthCode = match.SoilStrengthCode;
          if (!soilStrengthCodes.Contains(soilStrengthCode))
          {
            soilStrengthCodes.Add(soilStrengthCode);
          }
        }
      }
      return soilStrengthCodes;
    }

    private void comboStrength_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (myIgnoreControlChanges)
        return;
      listViewUserSoilLayers.Items.Clear();
      mySoilStrength = null;
      var soilType = comboSoilTypes.SelectedItem as FENRERA.Entities.SoilTypePrimary;
      if (soilType != null)
      {
        var soilStrengthCode = comboStrength.SelectedItem as FENRERA.Entities.SoilStrengthCode;
        if (soilStrengthCode != null)
        {
          mySoilStrength = soilStrengthCode;
          using (var db = new FENRERA.DataContexts.FENRERA_DB())
          {
            var item = GetSoilStrengthsBySoilTypeAndStrengthCode(soilType.Id, soilStrengthCode.Id, db);
            if (item != null)
              PopulateListView(item);
          }
        }
      }
      DetermineEnabledStatusOfSaveButton();
    }

    /// <summary>
    /// A new ListViewItem already holds one subitem for its own text, so after four Adds there are
    /// five. Indices 0 to 3 line up with the four columns, starting with Cohesion in the first. The
    /// Tag keeps the SoilStrength entity, which DetermineEnabledStatusOfSaveButton checks.
    /// </summary>
    private void PopulateListView(FENRERA.Entities.SoilStrength item)
    {
      listViewUserSoilLayers.Items.Clear();
      var listViewItem = new ListViewItem();
      listViewItem.Tag = item;
      listViewItem.UseItemStyleForSubItems = true;
      listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem());
      listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem());
      listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem());
      listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem());
      listViewItem.SubItems[0].Text = item.Cohesion.ToString();
      listViewItem.SubItems[1].Text = item.FrictionAngle.ToString();
      listViewItem.SubItems[2].Text = item.Density.ToString();
      listViewItem.SubItems[3].Text = item.DensitySubmerged.ToString();
      listViewUserSoilLayers.Items.Add(listViewItem);
    }

    /// <summary>
    /// Returns the first row matching both ids, or null when there is none or either id is null.
    /// </summary>
    private FENRERA.Entities.SoilStrength GetSoilStrengthsBySoilTypeAndStrengthCode(int? soilTypeId, int? soilStrengthCodeId, FENRERA.DataContexts.FENRERA_DB db)
    {
      FENRERA.Entities.SoilStrength soilStrength = null;
      if (soilTypeId.HasValue && soilStrengthCodeId.HasValue)
      {
        soilStrength = db.SoilStrengths.Where(s => s.SoilTypePrimaryID == soilTypeId.Value && s.SoilStrengthCodeID == soilStrengthCodeId.Value).FirstOrDefault();
      }
      return soilStrength;
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      // Closes without OK, so the caller can tell that nothing was saved.
      DialogResult = DialogResult.None;
      Close();
    }

    private void DetermineEnabledStatusOfSaveButton()
    {
      var state = false;
      // The designer's placeholder "None" row has no Tag, so it never enables Save. A thickness of
      // 0.0 keeps Save disabled even when a strength row is shown.
      if (listViewUserSoilLayers.Items.Count > 0 && listViewUserSoilLayers.Items[0].Tag is FENRERA.Entities.SoilStrength && diThicknessM.Value > 0)
        state = true;
      buttonOK.Enabled = state;
    }

    private void diThicknessM_ValueChanged(object sender, EventArgs e)
    {
      if (myIgnoreControlChanges)
        return;
      DetermineEnabledStatusOfSaveButton();
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
      // A layer was passed in only when editing. Without one, a new layer is created for myInput.
      var isNew = myUserSoilLayer == null;


      if (mySoilType != null && mySoilStrength != null)
      {
        if (isNew)
        {
          myUserSoilLayer = new FENRERA.Entities.UserSoilLayer();
          myUserSoilLayer.InputID = myInput.Id;
        }

        // Navigation properties are cleared so that the new context works from the foreign-key IDs
        // alone. This keeps it from adding or attaching soil type and strength entities loaded by
        // other contexts.
        myUserSoilLayer.SoilTypePrimary = null;
        myUserSoilLayer.SoilTypePrimaryID = mySoilType.Id;
        myUserSoilLayer.SoilStrengthCode = null;
        myUserSoilLayer.SoilStrengthCodeID = mySoilStrength.Id;
        myUserSoilLayer.LayerNum = iiLayerNumber.Value;
        myUserSoilLayer.ThicknessM = diThicknessM.Value;
        using (var db = new FENRERA.DataContexts.FENRERA_DB())
        {
          if (isNew)
          {
            // An input not yet in the database is inserted and saved first, so that EF writes back
            // any store-generated Id before the layer is made to refer to it.
            if (db.Inputs.Find(myInput.Id) == null)
            {
              db.Inputs.Add(myInput);
              myInput.NotSaved = false;
              db.SaveChanges();
              myUserSoilLayer.InputID = myInput.Id;
            }
            db.UserSoilLayers.Add(myUserSoilLayer);
            db.SaveChanges();
          }
          else
          {
            // The detached layer is attached and marked Modified, so all of its scalar properties
            // are written on save.
            db.Entry(myUserSoilLayer).State = EntityState.Modified;
            db.SaveChanges();
          }
        }
        DialogResult = DialogResult.OK;
        Close();
        return;
      }
      // Reached only when mySoilType or mySoilStrength is null. The dialog then stays open.
      MessageBox.Show("Unknown Error. Soil Type or Soil Strength invalid");
    }

    private void iiLayerNumber_ValueChanged(object sender, EventArgs e)
    {
      if (myIgnoreControlChanges)
        return;
      DetermineEnabledStatusOfSaveButton();
    }
  }
}
