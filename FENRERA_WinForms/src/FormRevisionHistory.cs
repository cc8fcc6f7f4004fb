/*
 * Loads a plain-text revision history from the Documentation folder beside the assembly into a
 * read-only box, and the dialog closes through its Close button.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FENRERA_WinForms
{
    /// <summary>
    /// Shows the revision history text shipped beside the program (Documentation/Revision History.txt).
    /// </summary>
    public partial class FormRevisionHistory : Form
    {
        public FormRevisionHistory()
        {
            InitializeComponent();
            string path = Path.Combine(Path.GetDirectoryName(typeof(FormRevisionHistory).Assembly.Location), "Documentation", "Revision History.txt");
            // A missing file leaves the box empty instead of failing.
            if (File.Exists(path))
                textBoxHistory.Text = File.ReadAllText(path);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
