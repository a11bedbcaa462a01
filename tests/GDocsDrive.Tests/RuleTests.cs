using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Google.Apis.Drive.v2.Data;
using StubServer;
using Xunit;
using File = Google.Apis.Drive.v2.Data.File;

namespace GDocsDrive.Tests
{
    public class ListingRuleTests : AppTest
    {
        public ListingRuleTests(AppFixture app) : base(app) { }

        private string[] Titles(string entry)
        {
            FileList list = Await(() => Api.GetFilesAsync(entry, null));
            return list.Items.Select(f => f.Title).ToArray();
        }

        [Fact]
        public void GetFilesAsyncAsksForWhatEachTreeEntryShows()
        {
            DriveItem folder = NewFolder("RulesFolder");
            DriveItem starred = NewFile("rule-starred.txt", folder.Id);
            DriveItem trashed = NewFile("rule-trashed.txt", folder.Id);
            DriveItem doc = NewFile("rule-doc", folder.Id, "", "application/vnd.google-apps.document");
            DriveItem sheet = NewFile("rule-sheet", folder.Id, "", "application/vnd.google-apps.spreadsheet");
            DriveItem slides = NewFile("rule-slides", folder.Id, "", "application/vnd.google-apps.presentation");
            lock (Store)
            {
                starred.Starred = true;
                Store.SetTrashed(trashed, true);
            }

            Assert.Contains("rule-starred.txt", Titles("Starred"));
            Assert.DoesNotContain("rule-trashed.txt", Titles("Starred"));
            Assert.Contains("rule-trashed.txt", Titles("Trash"));
            Assert.DoesNotContain("rule-starred.txt", Titles("Trash"));
            Assert.Equal(new[] { "theirs.txt" }, Titles("Shared with me"));
            Assert.Contains("rule-doc", Titles("Google Docs"));
            Assert.DoesNotContain("rule-sheet", Titles("Google Docs"));
            Assert.Contains("rule-sheet", Titles("Google Sheets"));
            Assert.Contains("rule-slides", Titles("Google Slides"));
            Assert.DoesNotContain("rule-doc", Titles("Google Slides"));
            Assert.Equal(new[] { "rule-doc", "rule-sheet", "rule-slides", "rule-starred.txt" }, Titles(folder.Id).OrderBy(t => t).ToArray());

            FileList latest = Await(() => Api.GetFilesAsync("Latest 100 items", null));
            Assert.Equal(100, latest.Items.Count);
            Assert.Null(latest.NextPageToken);
            Assert.DoesNotContain(latest.Items, f => f.MimeType == DriveStore.FolderType);
            Assert.True(latest.Items.Zip(latest.Items.Skip(1), (a, b) => a.ModifiedDate >= b.ModifiedDate).All(x => x));
        }

        [Fact]
        public void LoadStopsWhenTheUserHasMovedOn()
        {
            App.WaitFor(() => CurrentFolderId == "Latest 100 items" && List.Items.Count == 100);
            string manyId;
            lock (Store)
            {
                manyId = Store.Items.Values.First(i => i.Title == "Many").Id;
            }
            // The list is on Latest 100 items, so a load started for another folder adds nothing.
            Run("ShowFilesInListViewAsync", manyId);
            Assert.Equal(100, App.Ui(() => List.Items.Count));
            Assert.Contains(Rows(), r => !r.StartsWith("item"));
        }

        [Fact]
        public void SearchEscapesQuotesAndBackslashes()
        {
            NewFile("it's a \\path\\ file.txt", "root");
            FileList found = Await(() => Api.searchFiles("it's a \\path\\", null));
            Assert.Equal(new[] { "it's a \\path\\ file.txt" }, found.Items.Select(f => f.Title).ToArray());
        }

        [Fact]
        public void SearchShowsAtMostThreePages()
        {
            DriveItem folder = NewFolder("Capped");
            for (int i = 0; i < 320; i++)
            {
                NewFile("capword " + i, folder.Id);
            }
            ToolStripTextBox box = Private.Get<ToolStripTextBox>(Form, "searchTextBox");
            App.Ui(() => box.Text = "capword");
            Run("performSearchAsync", "capword");
            Assert.Equal(300, App.Ui(() => List.Items.Count));
        }
    }

    public class HistoryTests
    {
        [Fact]
        public void BackForwardCapacityAndButtons()
        {
            var back = new ToolStripButton();
            var forward = new ToolStripButton();
            var history = new History<int>(back, forward, 2);
            int shown = -1;
            history.GotoItem += (s, e) => shown = e.Item;
            Assert.False(back.Enabled);
            Assert.False(forward.Enabled);

            for (int i = 1; i <= 4; i++)
            {
                history.CurrentItem = i;
            }
            Assert.True(back.Enabled);
            back.PerformClick();
            Assert.Equal(3, shown);
            Assert.True(forward.Enabled);
            back.PerformClick();
            Assert.Equal(2, shown);
            // Only two entries were kept behind the current one.
            Assert.False(back.Enabled);

            forward.PerformClick();
            Assert.Equal(3, history.CurrentItem);
            history.CurrentItem = 9;
            Assert.False(forward.Enabled);
            back.PerformClick();
            Assert.Equal(3, shown);
        }
    }

    public class ListViewColumnSorterTests
    {
        private static ListViewItem Item(string name, long? size, DateTime date)
        {
            var item = new ListViewItem(new[] { name, HelperUtilities.GetEasyReadFileSize(size), "owner", date.ToShortDateString() });
            item.Tag = new File { Title = name, FileSize = size, ModifiedDate = date };
            return item;
        }

        [Fact]
        public void ComparesNamesAsTextSizesByBytesAndDatesByDate()
        {
            ListViewItem a = Item("apple", 2048, new DateTime(2020, 1, 2));
            ListViewItem b = Item("Banana", 900, new DateTime(2019, 12, 30));
            var sorter = new ListViewColumnSorter { SortColumn = 0, order = SortOrder.Ascending };
            Assert.True(sorter.Compare(a, b) < 0);
            sorter.order = SortOrder.Descending;
            Assert.True(sorter.Compare(a, b) > 0);

            // "2 KB" sorts after "900 bytes" by bytes, though not as text.
            sorter = new ListViewColumnSorter { SortColumn = 1, order = SortOrder.Ascending };
            Assert.True(sorter.Compare(a, b) > 0);
            sorter.order = SortOrder.Descending;
            Assert.True(sorter.Compare(a, b) < 0);

            // 1/2/2020 is after 12/30/2019 by date, though not as text.
            sorter = new ListViewColumnSorter { SortColumn = 3, order = SortOrder.Ascending };
            Assert.True(sorter.Compare(a, b) > 0);
            sorter.order = SortOrder.Descending;
            Assert.True(sorter.Compare(a, b) < 0);
        }
    }

    public class HelperUtilitiesTests
    {
        [Fact]
        public void FileSizesReadEasily()
        {
            Assert.Equal(string.Empty, HelperUtilities.GetEasyReadFileSize(null));
            Assert.Equal("900 bytes", HelperUtilities.GetEasyReadFileSize(900));
            Assert.Equal("1.5 KB", HelperUtilities.GetEasyReadFileSize(1536));
            Assert.Equal("3 MB", HelperUtilities.GetEasyReadFileSize(3L * 1024 * 1024));
            Assert.Equal("2 GB", HelperUtilities.GetEasyReadFileSize(2L * 1024 * 1024 * 1024));
        }

        [Fact]
        public void ImageIndexFollowsTheImageLists()
        {
            string[] types = { "text/plain", "application/vnd.google-apps.folder", "application/vnd.google-apps.document",
                               "application/vnd.google-apps.spreadsheet", "application/vnd.google-apps.presentation",
                               "application/vnd.google-apps.drawing", "application/vnd.google-apps.form", "application/pdf" };
            Assert.Equal(Enumerable.Range(0, 8), types.Select(HelperUtilities.GetImgIndex));
        }
    }
}
