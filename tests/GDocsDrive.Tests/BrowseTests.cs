using System;
using System.Linq;
using System.Windows.Forms;
using StubServer;
using Xunit;

namespace GDocsDrive.Tests
{
    public class BrowseTests : AppTest
    {
        public BrowseTests(AppFixture app) : base(app) { }

        [Fact]
        public void StartShowsTreeLatestItemsAndAccount()
        {
            App.WaitFor(() => List.Items.Count == 100);
            Assert.EndsWith(" - tester@example.com", App.Ui(() => Form.Text));
            App.Ui(() =>
            {
                Assert.Equal(new[] { "Latest 100 items", "Shared with me", "Starred", "Trash", "Google Docs", "Google Sheets", "Google Slides", "My Drive" },
                             Tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                TreeNode myDrive = Tree.Nodes["root"];
                Assert.True(myDrive.IsExpanded);
                Assert.Contains("Projects", myDrive.Nodes.Cast<TreeNode>().Select(n => n.Text));
            });
            // Subfolders are loaded one level ahead, so Projects shows its expand button.
            App.WaitFor(() => Node(FolderId("Projects")).Nodes.Count == 1);
        }

        protected string FolderId(string title)
        {
            lock (Store)
            {
                return Store.Items.Values.First(i => i.Title == title).Id;
            }
        }

        [Fact]
        public void EachTreeEntryListsWhatTheServerHoldsAllPages()
        {
            foreach (string entry in new[] { "Shared with me", "Starred", "Trash", "Google Docs", "Google Sheets", "Google Slides", "Latest 100 items" })
            {
                int expected = Await(() => Api.GetFilesAsync(entry, null)).Items.Count;
                ClickNode(Node(entry), expected);
            }
            ClickNode(Node(FolderId("Many")), 150);
            Assert.Equal("item000.txt", Rows()[0]);
            Assert.Equal("item149.txt", Rows()[149]);
        }

        [Fact]
        public void RefreshReloadsListAndTree()
        {
            DriveItem folder = NewFolder("Refreshing");
            ShowFolder(folder, 0);
            NewFile("late.txt", folder.Id);
            App.Ui(() => Private.Call(Form, "MainForm_KeyUp", Form, new KeyEventArgs(Keys.F5)));
            App.WaitFor(() => List.Items.Count == 1);

            NewFolder("Fresh", folder.Id);
            App.Ui(() => Tree.SelectedNode = Tree.Nodes["root"]);
            Run("treeViewRefresh_Click", Form, EventArgs.Empty);
            App.WaitFor(() => Node(folder.Id) != null && Node(folder.Id).Nodes.Count == 1);
        }
    
        [Fact]
        public void NavigateByDoubleClickOpenBreadcrumbBackAndForward()
        {
            DriveItem top = NewFolder("NavTop");
            DriveItem middle = NewFolder("NavMiddle", top.Id);
            NewFolder("NavBottom", middle.Id);
            ShowFolder(top, 1);
            DoubleClickRow("NavMiddle");
            App.WaitFor(() => List.Items.Count == 1 && List.Items[0].Text == "NavBottom");
            SelectRows("NavBottom");
            Run("openFolderToolStripMenuItem_Click", Form, EventArgs.Empty);
            App.WaitFor(() => List.Items.Count == 0);
            Assert.Equal(new[] { "Latest 100 items", "NavTop", "NavMiddle", "NavBottom" }, Breadcrumb());

            App.Ui(() => Breadcrumb("NavTop").PerformClick());
            App.WaitFor(() => CurrentFolderId == top.Id && List.Items.Count == 1);
            Assert.Equal(new[] { "Latest 100 items", "NavTop" }, Breadcrumb());

            ToolStripButton back = Private.Get<ToolStripButton>(Form, "backToolStripButton");
            ToolStripButton forward = Private.Get<ToolStripButton>(Form, "forwardToolStripButton");
            App.Ui(() => back.PerformClick());
            App.WaitFor(() => CurrentFolderId != top.Id && List.Items.Count == 0);
            Assert.Equal(new[] { "Latest 100 items", "NavTop", "NavMiddle", "NavBottom" }, Breadcrumb());
            App.Ui(() => forward.PerformClick());
            App.WaitFor(() => CurrentFolderId == top.Id && List.Items.Count == 1);
        }

        private string[] Breadcrumb()
        {
            return App.Ui(() => Private.Get<System.Collections.Generic.List<ToolStripItem>>(Form, "m_folderPathToolStripItems")
                                       .OfType<ToolStripButton>().Select(b => b.Text).ToArray());
        }

        private ToolStripButton Breadcrumb(string text)
        {
            return App.Ui(() => Private.Get<System.Collections.Generic.List<ToolStripItem>>(Form, "m_folderPathToolStripItems")
                                       .OfType<ToolStripButton>().First(b => b.Text == text));
        }

        [Fact]
        public void SortByColumnsAndSwitchViews()
        {
            DriveItem folder = NewFolder("Sorting");
            DriveItem small = NewFile("b-small.txt", folder.Id, "12");
            DriveItem big = NewFile("a-big.txt", folder.Id, new string('x', 5000));
            DriveItem mid = NewFile("C-mid.txt", folder.Id, new string('x', 300));
            small.ModifiedDate = DateTime.UtcNow.AddDays(-3);
            big.ModifiedDate = DateTime.UtcNow.AddDays(-1);
            mid.ModifiedDate = DateTime.UtcNow.AddDays(-2);
            ShowFolder(folder, 3);

            Action<int> clickColumn = column => App.Ui(() => Private.Call(Form, "fileListView_ColumnClick", List, new ColumnClickEventArgs(column)));
            clickColumn(0);
            Assert.Equal(new[] { "a-big.txt", "b-small.txt", "C-mid.txt" }, Rows());
            clickColumn(0);
            Assert.Equal(new[] { "C-mid.txt", "b-small.txt", "a-big.txt" }, Rows());
            clickColumn(1);
            Assert.Equal(new[] { "b-small.txt", "C-mid.txt", "a-big.txt" }, Rows());
            clickColumn(3);
            Assert.Equal(new[] { "a-big.txt", "C-mid.txt", "b-small.txt" }, Rows());

            foreach (var pair in new[] { Tuple.Create("largeIconsMenuItem", View.LargeIcon), Tuple.Create("smallIconsMenuItem", View.SmallIcon),
                                         Tuple.Create("listMenuItem", View.List), Tuple.Create("detailsMenuItem", View.Details) })
            {
                App.Ui(() => Private.Get<ToolStripMenuItem>(Form, pair.Item1).PerformClick());
                Assert.Equal(pair.Item2, App.Ui(() => List.View));
            }
        }

        [Fact]
        public void SearchFromTheBoxFindsTitlesAndSaysWhenNothingMatches()
        {
            NewFile("zebra-report.txt", "root");
            ToolStripTextBox box = Private.Get<ToolStripTextBox>(Form, "searchTextBox");
            App.Ui(() => box.Text = "zebra-report");
            App.Ui(() => Private.Call(Form, "searchTextBox_KeyDown", box, new KeyEventArgs(Keys.Return)));
            App.WaitFor(() => CurrentFolderId == null && List.Items.Count == 1);
            Assert.Equal("zebra-report.txt", Rows()[0]);

            App.Ui(() => box.Text = "   ");
            App.Ui(() => Private.Get<ToolStripButton>(Form, "searchButton").PerformClick());
            Assert.Equal(1, App.Ui(() => List.Items.Count));

            App.Ui(() => box.Text = "no-such-word-anywhere");
            App.Ui(() => Private.Get<ToolStripButton>(Form, "searchButton").PerformClick());
            App.WaitFor(() => Status == "None of your files or folders matched this search.");
            Assert.Equal(0, App.Ui(() => List.Items.Count));
        }
    }
}
