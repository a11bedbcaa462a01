using System;
using System.Windows.Forms;

namespace GDocsDrive
{
    /// <summary>
    /// Asks for a folder name; OK accepts only a name that is not blank.
    /// </summary>
    public partial class FolderNameDialog : Form
    {
        public FolderNameDialog()
        {
            InitializeComponent();
        }

        public string NewFolderName
        {
            get { return nameTextBox.Text.Trim(); }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(nameTextBox.Text.Trim()))
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
