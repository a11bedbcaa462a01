using System;
using System.Windows.Forms;

namespace GDocsDrive
{
    /// <summary>
    /// The choice to convert uploaded files to Google formats, read from and saved to the registry.
    /// </summary>
    public partial class SettingDialog : Form
    {
        public SettingDialog()
        {
            InitializeComponent();
            convertUploadCheckBox.Checked = HelperUtilities.GetConvertUploadSetting();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            HelperUtilities.SetConvertUploadSetting(convertUploadCheckBox.Checked);
            this.DialogResult = DialogResult.OK;
        }
    }
}
