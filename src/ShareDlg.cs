using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GDocsDrive
{
    /// <summary>
    /// Shares a Drive file or folder with a person, as viewer or editor, by sending the Drive v2
    /// permissions request with the signed-in account's access token.
    /// </summary>
    public partial class ShareDlg : Form
    {
        private static readonly string s_driveApiUrl = Environment.GetEnvironmentVariable("DRIVE_API_URL") ?? "https://www.googleapis.com/drive/v2/";

        private readonly GDriveAPI m_GDriveAPI;
        private readonly string m_fileId;

        public ShareDlg(GDriveAPI gDriveAPI, string fileId)
        {
            InitializeComponent();
            m_GDriveAPI = gDriveAPI;
            m_fileId = fileId;
            roleComboBox.SelectedIndex = 0;
        }

        private async void shareButton_Click(object sender, EventArgs e)
        {
            string email = emailTextBox.Text.Trim();
            if (string.IsNullOrEmpty(email))
            {
                statusLabel.Text = "Please enter an email address.";
                return;
            }

            string role = roleComboBox.SelectedIndex == 1 ? "writer" : "reader";
            shareButton.Enabled = false;
            statusLabel.Text = "Sharing...";
            try
            {
                await SendPermissionAsync(email, role);
                statusLabel.Text = "Shared with " + email + (role == "writer" ? " as editor." : " as viewer.");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.LogErrorMsg("Sharing failed.", ex);
                statusLabel.Text = "Sharing failed: " + ex.Message;
            }
            shareButton.Enabled = true;
        }

        private async Task SendPermissionAsync(string email, string role)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(s_driveApiUrl + "files/" + Uri.EscapeDataString(m_fileId) + "/permissions");
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + m_GDriveAPI.m_OAuthAccessToken;
            string body = "{\"role\":\"" + role + "\",\"type\":\"user\",\"value\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(email) + "\"}";
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (Stream requestStream = await request.GetRequestStreamAsync())
            {
                await requestStream.WriteAsync(data, 0, data.Length);
            }
            using (WebResponse response = await request.GetResponseAsync())
            {
            }
        }
    }
}
