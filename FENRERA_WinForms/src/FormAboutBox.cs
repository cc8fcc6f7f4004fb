/*
 * Shows the running assembly's product name and version in the About dialog, using the assembly's
 * simple name when it has no product attribute.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace FENRERA_WinForms
{
    /// <summary>
    /// Shows the program's name and its assembly version.
    /// </summary>
    public partial class FormAboutBox : Form
    {
        public FormAboutBox()
        {
            // Must come first, because the labels set below are only created here.
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            var product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            labelProductName.Text = product != null ? product.Product : assembly.GetName().Name;
            labelVersion.Text = "Version " + assembly.GetName().Version;
            // Reads the label so the title also gets the fallback name.
            Text = "About " + labelProductName.Text;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
