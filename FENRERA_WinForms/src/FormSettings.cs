/*
 * Shows the user name and default export folder from Settings.Default in two text boxes, lets a
 * folder browser fill the folder box, and on Save writes both back and persists them for the
 * current user.
 */
using System;
using System.Windows.Forms;
using FENRERA_WinForms.Properties;

namespace FENRERA_WinForms
{
    /// <summary>
    /// Edits the user's name (shown as the person who calculated) and the folder the export and
    /// import dialogs start in, and saves them to the user's settings.
    /// </summary>
    public partial class FormSettings : Form
    {
        public FormSettings()
        {
            InitializeComponent();
            textBoxUserName.Text = Settings.Default.UserName;
            textBoxExportLocation.Text = Settings.Default.DefaultExportLocation;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (var folderDialog = new FolderBrowserDialog())
            {
                folderDialog.Description = "Select Default Export Folder";
                // The browser starts at the typed folder only when the box holds text; otherwise
                // it opens at its own default.
                if (!string.IsNullOrEmpty(textBoxExportLocation.Text))
                    folderDialog.SelectedPath = textBoxExportLocation.Text;
                if (folderDialog.ShowDialog(this) == DialogResult.OK)
                    textBoxExportLocation.Text = folderDialog.SelectedPath;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Settings.Default.UserName = textBoxUserName.Text;
            Settings.Default.DefaultExportLocation = textBoxExportLocation.Text;
            // Without Save the new values would last only until the program exits.
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Settings.Default is left untouched, so edits in the boxes are dropped.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
