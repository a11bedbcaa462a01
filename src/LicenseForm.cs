using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace GDocsDrive
{
    /// <summary>
    /// Sends a licence key to the vendor site's activation; only a key that the site accepts is stored
    /// as the registration that HelperUtilities.IsSoftwareRegistered reads.
    /// </summary>
    public partial class LicenseForm : Form
    {
        public LicenseForm()
        {
            InitializeComponent();
        }

        private async void activateButton_Click(object sender, EventArgs e)
        {
            string licenseKey = keyTextBox.Text.Trim();
            if (string.IsNullOrEmpty(licenseKey))
            {
                statusLabel.Text = "Please enter your license key.";
                return;
            }

            activateButton.Enabled = false;
            statusLabel.Text = "Activating...";
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    await client.UploadStringTaskAsync(GlobalVars.VendorUrl + "activate", "key=" + Uri.EscapeDataString(licenseKey));
                }

                HelperUtilities.SetSoftwareRegistered(licenseKey);
                statusLabel.Text = "Thank you. Your copy is now registered.";
            }
            catch (WebException ex)
            {
                string reason = ex.Message;
                if (ex.Response != null)
                {
                    using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        reason = reader.ReadToEnd();
                    }
                }
                statusLabel.Text = "Activation failed: " + reason;
            }
            activateButton.Enabled = true;
        }
    }
}
