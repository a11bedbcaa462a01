using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GDocsDrive.Tests
{
    [Collection("App")]
    public class StartTests : IDisposable
    {
        private readonly AppFixture m_app;
        private readonly MainForm m_form;

        public StartTests(AppFixture app)
        {
            m_app = app;
            m_form = app.Ui(() => { var form = new MainForm(); form.Show(); return form; });
            app.WaitFor(() => m_form.Text.EndsWith(" - tester@example.com"));
        }

        public void Dispose()
        {
            m_app.Ui(() => m_form.Close());
        }

        [Fact]
        public void StartShowsTreeLatestItemsAndAccount()
        {
            TreeView tree = Private.Get<TreeView>(m_form, "driveTreeView");
            ListView list = Private.Get<ListView>(m_form, "fileListView");
            m_app.WaitFor(() => list.Items.Count > 0);
            m_app.Ui(() =>
            {
                Assert.Equal(new[] { "Latest 100 items", "Shared with me", "Starred", "Trash", "Google Docs", "Google Sheets", "Google Slides", "My Drive" },
                             tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                TreeNode myDrive = tree.Nodes["root"];
                Assert.True(myDrive.IsExpanded);
                Assert.Contains("Projects", myDrive.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(100, list.Items.Count);
            });
        }
    }
}
