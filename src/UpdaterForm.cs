using System;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace GDocsDrive
{
    /// <summary>
    /// Asks the vendor site for the latest version and compares it with this program's version; a
    /// newer one is offered through its download page in the browser.
    /// </summary>
    public partial class UpdaterForm : Form
    {
        public UpdaterForm()
        {
            InitializeComponent();
        }

        private async void UpdaterForm_Shown(object sender, EventArgs e)
        {
            Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            try
            {
                string latest;
                using (WebClient client = new WebClient())
                {
                    latest = await client.DownloadStringTaskAsync(GlobalVars.VendorUrl + "latest-version");
                }

                Version latestVersion = Version.Parse(latest.Trim());
                if (latestVersion > currentVersion)
                {
                    statusLabel.Text = "A newer version " + latestVersion + " is available. You have version " + currentVersion + ".";
                    downloadButton.Visible = true;
                }
                else
                {
                    statusLabel.Text = "You have the latest version (" + currentVersion + ").";
                }
            }
            catch (Exception ex)
            {
                ErrorLogHelper.LogErrorMsg("Checking for updates failed.", ex);
                statusLabel.Text = "Checking for updates failed. Please try again later.";
            }
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            HelperUtilities.OpenWithDefaultApp(GlobalVars.VendorUrl + "download.html");
        }
    }
}
