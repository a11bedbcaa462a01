using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using StubServer;
using Xunit;
using File = Google.Apis.Drive.v2.Data.File;

namespace GDocsDrive.Tests
{
    public class TransferTests : AppTest
    {
        public TransferTests(AppFixture app) : base(app) { }

        private File Get(DriveItem item)
        {
            return Await(() => Api.GetFilesAsync(item.Parents[0], null)).Items.First(f => f.Id == item.Id);
        }

        private UploadDownloadProgressForm NewProgressForm(int mode)
        {
            return App.Ui(() => { var form = new UploadDownloadProgressForm(mode); form.Show(Form); return form; });
        }

        private string ProgressText(UploadDownloadProgressForm form)
        {
            return App.Ui(() => Private.Get<Label>(form, "fileNameLabel").Text);
        }

        [Fact]
        public void NewGoogleFilesAreCreatedListedAndOpenedInTheBrowser()
        {
            DriveItem folder = NewFolder("NewDocs");
            ShowFolder(folder, 0);
            string[] menus = { "googleDocsToolStripMenuItem", "googleSheetsToolStripMenuItem", "googleSlidesToolStripMenuItem", "googleFormsToolStripMenuItem", "googleDrawingsToolStripMenuItem" };
            for (int i = 0; i < menus.Length; i++)
            {
                Menu(menus[i]);
                App.WaitFor(() => List.Items.Count == i + 1);
            }
            string[] types, ids;
            lock (Store)
            {
                DriveItem[] created = Store.Children(folder).ToArray();
                types = created.Select(c => c.MimeType.Substring("application/vnd.google-apps.".Length)).OrderBy(t => t).ToArray();
                ids = created.Select(c => c.Id).ToArray();
            }
            Assert.Equal(new[] { "document", "drawing", "form", "presentation", "spreadsheet" }, types);
            Assert.All(ids, id => Assert.Contains(BrowserLog(), line => line.StartsWith("https://docs.google.com/") && line.EndsWith("/d/" + id + "/edit")));

            // From a pseudo-view the file goes to My Drive and is listed at the top of Latest 100 items.
            ClickNode(Node("Latest 100 items"), 100);
            Menu("googleDocsToolStripMenuItem");
            App.WaitFor(() => List.Items.Count == 101);
            File first = App.Ui(() => (File)List.Items[0].Tag);
            lock (Store)
            {
                Assert.Equal(new[] { DriveStore.RootId }, Store.Find(first.Id).Parents);
            }
        }

        [Fact]
        public void DroppedFilesAndFoldersAreUploadedWithConversionWhenItIsOn()
        {
            DriveItem target = NewFolder("UploadTarget");
            ShowFolder(target, 0);
            string local = TempDir();
            string file = Path.Combine(local, "one.bin");
            System.IO.File.WriteAllBytes(file, Enumerable.Range(0, 700000).Select(i => (byte)i).ToArray());
            string folder = Path.Combine(local, "Album");
            Directory.CreateDirectory(Path.Combine(folder, "Inner"));
            System.IO.File.WriteAllText(Path.Combine(folder, "a.txt"), "alpha");
            System.IO.File.WriteAllText(Path.Combine(folder, "Inner", "b.txt"), "beta");

            Run("UploadViaDragDrop", new[] { file, folder }, target.Id);
            App.WaitFor(() => List.Items.Count == 2);
            var progress = App.Ui(() => Application.OpenForms.OfType<UploadDownloadProgressForm>().Last());
            Assert.Equal("Upload finished.", ProgressText(progress));
            App.Ui(() => progress.Close());
            lock (Store)
            {
                DriveItem uploaded = Store.Children(target).First(i => i.Title == "one.bin");
                Assert.Equal(System.IO.File.ReadAllBytes(file), uploaded.Content);
                DriveItem album = Store.Children(target).First(i => i.Title == "Album");
                Assert.Equal("alpha", Encoding.UTF8.GetString(Store.Children(album).First(i => i.Title == "a.txt").Content));
                DriveItem inner = Store.Children(album).First(i => i.Title == "Inner");
                Assert.Equal("beta", Encoding.UTF8.GetString(Store.Children(inner).Single().Content));
            }

            Private.Set(Form, "m_isConvertUploadFiles", true);
            string csv = Path.Combine(local, "table.csv");
            System.IO.File.WriteAllText(csv, "a,b\n1,2\n");
            string docx = Path.Combine(local, "letter.docx");
            System.IO.File.WriteAllText(docx, "PK zipped letter");
            Run("UploadViaDragDrop", new[] { csv, docx }, target.Id);
            App.WaitFor(() => List.Items.Count == 4);
            lock (Store)
            {
                Assert.Equal("application/vnd.google-apps.spreadsheet", Store.Children(target).First(i => i.Title == "table.csv").MimeType);
                Assert.Equal("application/vnd.google-apps.document", Store.Children(target).First(i => i.Title == "letter.docx").MimeType);
            }
        }

        [Fact]
        public void ConvertedUploadThatFailsIsRetriedWithoutConversion()
        {
            DriveItem target = NewFolder("RetryTarget");
            string broken = Path.Combine(TempDir(), "broken.docx");
            System.IO.File.WriteAllText(broken, "not a zip package");
            File uploaded = Await(() => Api.UploadFileAsync(broken, target.Id, true, null));
            Assert.NotNull(uploaded);
            Assert.DoesNotContain("google-apps", uploaded.MimeType);
            lock (Store)
            {
                Assert.Equal("not a zip package", Encoding.UTF8.GetString(Store.Children(target).Single().Content));
            }
        }

        [Fact]
        public void CancelledFolderUploadStopsBeforeItsFiles()
        {
            DriveItem target = NewFolder("CancelTarget");
            string folder = Path.Combine(TempDir(), "Cancelled");
            Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(Path.Combine(folder, "never.txt"), "never");
            UploadDownloadProgressForm progress = NewProgressForm(0);
            App.Ui(() => Private.Get<Button>(progress, "cancelButton").PerformClick());
            Assert.Throws<OperationCanceledException>(() => Run("uploadAFolderAsync", folder, target.Id, progress));
            lock (Store)
            {
                DriveItem created = Store.Children(target).Single();
                Assert.Empty(Store.Children(created));
            }
            App.Ui(() => progress.Close());

            // Cancelled during a drop of two folders, the second one is not created.
            DriveItem dropTarget = NewFolder("DropCancelTarget");
            string second = Path.Combine(TempDir(), "Second");
            Directory.CreateDirectory(second);
            System.Threading.Tasks.Task drop = App.Ui(() =>
            {
                var task = (System.Threading.Tasks.Task)Private.Call(Form, "UploadViaDragDrop", new[] { folder, second }, dropTarget.Id);
                Private.Get<Button>(Application.OpenForms.OfType<UploadDownloadProgressForm>().Last(), "cancelButton").PerformClick();
                return task;
            });
            App.WaitFor(() => drop.IsCompleted);
            lock (Store)
            {
                Assert.Equal(new[] { "Cancelled" }, Store.Children(dropTarget).Select(i => i.Title));
            }
        }

        [Fact]
        public void DownloadFoldersAndFilesWithFreeNamesAndExportedExtensions()
        {
            DriveItem folder = NewFolder("ToDownload");
            DriveItem sub = NewFolder("Sub", folder.Id);
            NewFile("top.txt", folder.Id, "top");
            NewFile("under.txt", sub.Id, "under");
            DriveItem doc = NewFile("Minutes", folder.Id, "exported minutes", "application/vnd.google-apps.document");
            string local = TempDir();

            UploadDownloadProgressForm progress = NewProgressForm(1);
            Run("downloadAFolderAsync", Path.Combine(local, "ToDownload"), folder.Id, progress);
            Assert.Equal("top", System.IO.File.ReadAllText(Path.Combine(local, "ToDownload", "top.txt")));
            Assert.Equal("under", System.IO.File.ReadAllText(Path.Combine(local, "ToDownload", "Sub", "under.txt")));
            Assert.Equal("exported minutes", System.IO.File.ReadAllText(Path.Combine(local, "ToDownload", "Minutes.docx")));

            // A second download of the same folder and file gets free names beside the first.
            Run("downloadAFolderAsync", Path.Combine(local, "ToDownload"), folder.Id, progress);
            Assert.True(Directory.Exists(Path.Combine(local, "ToDownload (1)", "Sub")));
            File docFile = Get(doc);
            Await(() => Api.DownloadFileToLocalFolderWithProgress(docFile, local, progress).ContinueWith(t => 0));
            Await(() => Api.DownloadFileToLocalFolderWithProgress(docFile, local, progress).ContinueWith(t => 0));
            Assert.True(System.IO.File.Exists(Path.Combine(local, "Minutes.docx")));
            Assert.Equal("exported minutes", System.IO.File.ReadAllText(Path.Combine(local, "Minutes (1).docx")));
            App.Ui(() => progress.Close());
        }

        [Fact]
        public void DownloadWithAndWithoutProgressFormGetsTheSameBytes()
        {
            DriveItem folder = NewFolder("Ranges");
            DriveItem big = NewFile("big.bin", folder.Id);
            byte[] content = Enumerable.Range(0, 1300000).Select(i => (byte)(i * 7)).ToArray();
            lock (Store)
            {
                big.Content = content;
            }
            string local = TempDir();
            UploadDownloadProgressForm progress = NewProgressForm(1);
            File bigFile = Get(big);
            Assert.True(Await(() => Api.DownloadFileAsync(bigFile, Path.Combine(local, "with.bin"), progress)));
            Assert.True(Await(() => Api.DownloadFileAsync(bigFile, Path.Combine(local, "without.bin"))));
            Assert.Equal(content, System.IO.File.ReadAllBytes(Path.Combine(local, "with.bin")));
            Assert.Equal(content, System.IO.File.ReadAllBytes(Path.Combine(local, "without.bin")));
            App.Ui(() => progress.Close());
        }

        [Fact]
        public void CancelledDownloadStopsAndItsWindowStillCloses()
        {
            DriveItem big = NewFile("cancelled.bin", NewFolder("CancelDownload").Id);
            lock (Store)
            {
                big.Content = new byte[1300000];
            }
            string local = Path.Combine(TempDir(), "cancelled.bin");
            UploadDownloadProgressForm progress = NewProgressForm(1);
            App.Ui(() => Private.Get<Button>(progress, "cancelButton").PerformClick());
            File bigFile = Get(big);
            Assert.Throws<OperationCanceledException>(() => Await(() => Api.DownloadFileAsync(bigFile, local, progress)));
            Assert.True(new FileInfo(local).Length < 1300000);

            // Finished after a cancel, the window's Close button still closes it.
            App.Ui(() => { progress.UploadOrDownloadFinished(0); Private.Get<Button>(progress, "cancelButton").PerformClick(); });
            Assert.True(App.Ui(() => progress.IsDisposed));
        }

        [Fact]
        public void OpenLocallyAndSavedEditsGoBackToDrive()
        {
            DriveItem folder = NewFolder("Editing");
            DriveItem item = NewFile("draft.txt", folder.Id, "first draft");
            ShowFolder(folder, 1);
            DoubleClickRow("draft.txt");
            string path = null;
            App.WaitFor(() => (path = BrowserLog().LastOrDefault(l => l.EndsWith("draft.txt") && l.Contains(item.Id))) != null);
            Assert.Equal("first draft", System.IO.File.ReadAllText(path));

            // Saved while search results are shown, the edit is sent and the results stay.
            Run("performSearchAsync", "draft");
            Thread.Sleep(1100);
            System.IO.File.WriteAllText(path, "second draft");
            App.WaitFor(() => { lock (Store) { return Encoding.UTF8.GetString(item.Content) == "second draft"; } }, 20);
            App.WaitFor(() => !Private.Get<bool>(Form, "m_bSyncingLocalFilesToCloud"));
            Assert.Equal(new[] { "draft.txt" }, Rows());
        }

        [Fact]
        public void TimerSendsACopyOnlyWhenItIsNewerThanWhatWasSent()
        {
            DriveItem item = NewFile("watched.txt", NewFolder("Watched").Id, "server copy");
            string path = Path.Combine(TempDir(), "watched.txt");
            System.IO.File.WriteAllText(path, "local copy");
            var entry = new FileInEdit { FileId = item.Id, FileLocalPath = path, LastWriteTime = System.IO.File.GetLastWriteTime(path) };
            lock (MainForm.s_editingFiles)
            {
                MainForm.s_editingFiles.Add(entry);
            }
            try
            {
                Thread.Sleep(7000);
                lock (Store)
                {
                    Assert.Equal("server copy", Encoding.UTF8.GetString(item.Content));
                }
                System.IO.File.SetLastWriteTime(path, DateTime.Now.AddSeconds(5));
                App.WaitFor(() => { lock (Store) { return Encoding.UTF8.GetString(item.Content) == "local copy"; } }, 20);
            }
            finally
            {
                lock (MainForm.s_editingFiles)
                {
                    MainForm.s_editingFiles.Remove(entry);
                }
            }
        }

        [Fact]
        public void TemporaryCopyReplacesAnEarlierOne()
        {
            DriveItem item = NewFile("again.txt", NewFolder("Again").Id, "old");
            File file = Get(item);
            string first = Await(() => Api.DownloadFileToTmpPathAsync(file));
            lock (MainForm.s_editingFiles)
            {
                MainForm.s_editingFiles.Add(new FileInEdit { FileId = item.Id, FileLocalPath = first });
            }
            lock (Store)
            {
                item.Content = Encoding.UTF8.GetBytes("new");
            }
            string second = Await(() => Api.DownloadFileToTmpPathAsync(file));
            Assert.Equal(first, second);
            Assert.Equal("new", System.IO.File.ReadAllText(second));
            Assert.DoesNotContain(MainForm.s_editingFiles, f => f.FileId == item.Id);
        }

        [Fact]
        public void GoogleFilesOpenOnlineThroughTheirAlternateLink()
        {
            DriveItem folder = NewFolder("Online");
            DriveItem doc = NewFile("Plan", folder.Id, "", "application/vnd.google-apps.spreadsheet");
            ShowFolder(folder, 1);
            DoubleClickRow("Plan");
            App.WaitFor(() => BrowserLog().Contains("https://docs.google.com/spreadsheets/d/" + doc.Id + "/edit"));
            SelectRows("Plan");
            System.IO.File.Delete(App.BrowserLog);
            Run("openFileOnlineToolStripMenuItem_Click", Form, EventArgs.Empty);
            App.WaitFor(() => BrowserLog().Contains("https://docs.google.com/spreadsheets/d/" + doc.Id + "/edit"));
        }
    }
}
