using System;
using System.Windows.Forms;
using FENRERA.DataContexts;
using FENRERA.Entities;

namespace FENRERA_WinForms
{
    /// <summary>
    /// Creates a project (when given none) or renames the given one, and saves it through the
    /// caller's context. On OK, MyProject holds the saved project with its Id.
    /// </summary>
    public partial class FormProject : Form
    {
        private FENRERA_DB myContext;

        /// <summary>
        /// The project created or edited; set when the dialog returns OK.
        /// </summary>
        public Project MyProject { get; private set; }

        public FormProject(Project project, FENRERA_DB context)
        {
            InitializeComponent();
            myContext = context;
            MyProject = project;
            if (project != null)
            {
                Text = "Edit Project";
                textBoxName.Text = project.Name;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            string name = textBoxName.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show("Please enter a project name.", "Project", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MyProject == null)
            {
                // The tree sorts projects by their creation date.
                MyProject = new Project { Name = name, DateCreated = DateTime.Now };
                myContext.Projects.Add(MyProject);
            }
            else
            {
                // The project shown in the tree belongs to another context, so the stored row is
                // fetched here and only its name is changed.
                MyProject = myContext.Projects.Find(MyProject.Id);
                MyProject.Name = name;
                MyProject.DateUpdated = DateTime.Now;
            }
            myContext.SaveChanges();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
