using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Google.Apis.Util.Store;
using Xunit;

namespace GDocsDrive.Tests
{
    public class MenuTests : AppTest
    {
        public MenuTests(AppFixture app) : base(app) { }

        private string LabelText(Form form, string field)
        {
            return App.Ui(() => Private.Get<Label>(form, field).Text);
        }

        [Fact]
        public void SettingsDialogTurnsConversionOnAndOff()
        {
            foreach (bool convert in new[] { true, false })
            {
                Menu("settingsMenuItem");
                SettingDialog dialog = App.WaitForForm<SettingDialog>();
                App.Ui(() =>
                {
                    Private.Get<CheckBox>(dialog, "convertUploadCheckBox").Checked = convert;
                    Private.Get<Button>(dialog, "okButton").PerformClick();
                });
                App.WaitFor(() => !dialog.Visible);
                App.WaitFor(() => Private.Get<bool>(Form, "m_isConvertUploadFiles") == convert);
                Assert.Equal(convert, HelperUtilities.GetConvertUploadSetting());
            }
        }

        [Fact]
        public void HelpContentAndAboutShowNameAndVersion()
        {
            Menu("helpContentMenuItem");
            App.WaitFor(() => BrowserLog().Contains("https://www.appvendor.example/faq.html"));

            Menu("aboutMenuItem");
            AboutForm about = App.WaitForForm<AboutForm>();
            Assert.Equal("Caltavan", LabelText(about, "productNameLabel"));
            Assert.Equal("Version 1.0.0.0", LabelText(about, "versionLabel"));
            App.Ui(() => about.Close());
        }

        [Fact]
        public void UpdateCheckComparesWithTheLatestVersionBothWays()
        {
            foreach (string latest in new[] { "1.0.0.0", "1.2.0.0" })
            {
                App.Server.LatestVersion = latest;
                Menu("checkForUpdateMenuItem");
                UpdaterForm updater = App.WaitForForm<UpdaterForm>();
                App.WaitFor(() => !Private.Get<Label>(updater, "statusLabel").Text.StartsWith("Checking"));
                if (latest == "1.0.0.0")
                {
                    Assert.Equal("You have the latest version (1.0.0.0).", LabelText(updater, "statusLabel"));
                }
                else
                {
                    Assert.Equal("A newer version 1.2.0.0 is available. You have version 1.0.0.0.", LabelText(updater, "statusLabel"));
                    App.Ui(() => Private.Get<Button>(updater, "downloadButton").PerformClick());
                    App.WaitFor(() => BrowserLog().Contains(App.Server.VendorUrl + "download.html"));
                }
                App.Ui(() => updater.Close());
            }
        }

        [Fact]
        public void LicenseKeyIsRefusedAndTheEntryStays()
        {
            Menu("licenseKeyMenuItem");
            LicenseForm license = App.WaitForForm<LicenseForm>();
            App.Ui(() => Private.Get<Button>(license, "activateButton").PerformClick());
            Assert.Equal("Please enter your license key.", LabelText(license, "statusLabel"));
            App.Ui(() =>
            {
                Private.Get<TextBox>(license, "keyTextBox").Text = "ABCD-EFGH-IJKL";
                Private.Get<Button>(license, "activateButton").PerformClick();
            });
            App.WaitFor(() => Private.Get<Label>(license, "statusLabel").Text.StartsWith("Activation failed"));
            Assert.Equal("Activation failed: This license key is not valid.", LabelText(license, "statusLabel"));
            App.Ui(() => license.Close());

            Assert.False(HelperUtilities.IsSoftwareRegistered());
            ToolStripMenuItem help = Private.Get<ToolStripMenuItem>(Form, "helpToolStripMenuItem");
            App.Ui(() => help.ShowDropDown());
            Assert.True(App.Ui(() => Private.Get<ToolStripMenuItem>(Form, "licenseKeyMenuItem").Visible));
            App.Ui(() => help.HideDropDown());
        }

        [Fact]
        public void LogoutClearsTheStoredSignIn()
        {
            string store = new FileDataStore("Skyfiles", false).FolderPath;
            Assert.NotEmpty(Directory.GetFiles(store));
            try
            {
                Await(() => Api.RevokeOAuthToken().ContinueWith(t => 0));
                Assert.False(Directory.Exists(store) && Directory.GetFiles(store).Any());
                Assert.Null(Api.m_OAuthAccessToken);
            }
            finally
            {
                App.Server.WriteSignInToken();
            }
        }
    }
}
