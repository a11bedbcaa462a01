namespace GDocsDrive
{
    /// <summary>
    /// Asks for a new name, starting from the current one; OK accepts only a name that is not blank.
    /// </summary>
    public class RenameDialog : FolderNameDialog
    {
        public RenameDialog()
        {
            this.Text = "Rename";
            this.promptLabel.Text = "New name:";
        }

        public string NewName
        {
            get { return NewFolderName; }
            set { nameTextBox.Text = value; }
        }
    }
}
