using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using StubServer;
using Xunit;

namespace GDocsDrive.Tests
{
    public class EditTests : AppTest
    {
        public EditTests(AppFixture app) : base(app) { }

        private void AnswerDialog<TDialog>(string text, string textBoxField, string buttonField) where TDialog : Form
        {
            TDialog dialog = App.WaitForForm<TDialog>();
            App.Ui(() =>
            {
                Private.Get<TextBox>(dialog, textBoxField).Text = text;
                Private.Get<Button>(dialog, buttonField).PerformClick();
            });
        }

        private DriveItem Child(DriveItem folder, string title)
        {
            lock (Store)
            {
                return Store.Children(folder).FirstOrDefault(i => i.Title == title);
            }
        }

        [Fact]
        public void NewFolderFromTheMenusAndABlankNameCreatesNothing()
        {
            DriveItem parent = NewFolder("FolderParent");
            DriveItem inner = NewFolder("InnerTarget", parent.Id);
            ShowFolder(parent, 1);
            Menu("newFolderMainMenuItem");
            AnswerDialog<FolderNameDialog>("Made from menu", "nameTextBox", "okButton");
            App.WaitFor(() => List.Items.Count == 2 && List.Items[0].Text == "Made from menu");
            Assert.NotNull(Child(parent, "Made from menu"));

            // On a folder row the list's menu creates the folder inside that row's folder.
            SelectRows("InnerTarget");
            Handler("newFolderListViewMenuItem_Click");
            AnswerDialog<FolderNameDialog>("Inside inner", "nameTextBox", "okButton");
            App.WaitFor(() => Child(inner, "Inside inner") != null);

            // A blank name is not accepted; Cancel then closes the dialog.
            Handler("newFolderListViewMenuItem_Click");
            FolderNameDialog dialog = App.WaitForForm<FolderNameDialog>();
            AnswerDialog<FolderNameDialog>("   ", "nameTextBox", "okButton");
            Assert.True(App.Ui(() => dialog.Visible));
            App.Ui(() => Private.Get<Button>(dialog, "cancelButton").PerformClick());
            App.WaitFor(() => !dialog.Visible);
            lock (Store)
            {
                Assert.Equal(2, Store.Children(parent).Count());
            }

            // The tree menu creates it under the selected node and rebuilds that node.
            App.Ui(() => Tree.SelectedNode = Tree.Nodes["root"]);
            Handler("newFolderTreeViewMenuItem_Click");
            AnswerDialog<FolderNameDialog>("Made from tree", "nameTextBox", "okButton");
            App.WaitFor(() => Tree.Nodes["root"].Nodes.Cast<TreeNode>().Any(n => n.Text == "Made from tree"));
        }

        [Fact]
        public void RenameFromTheListKeepsTheStarAndFromTheTree()
        {
            DriveItem parent = NewFolder("RenameHere");
            DriveItem file = NewFile("old name.txt", parent.Id);
            lock (Store)
            {
                file.Starred = true;
            }
            ShowFolder(parent, 1);
            SelectRows("old name.txt");
            Handler("renameListviewContextMenuItem_Click");
            RenameDialog dialog = App.WaitForForm<RenameDialog>();
            Assert.Equal("old name.txt", App.Ui(() => dialog.NewName));
            AnswerDialog<RenameDialog>("new name.txt", "nameTextBox", "okButton");
            App.WaitFor(() => List.Items[0].Text == "new name.txt     ★");
            Assert.Equal("new name.txt", file.Title);

            App.Ui(() => Private.Call(Form, "refreshWholeTreeview", Form, EventArgs.Empty));
            App.WaitFor(() => Node(parent.Id) != null);
            App.Ui(() => Tree.SelectedNode = Node(parent.Id));
            Handler("renameTreeviewContextMenuItem_Click");
            AnswerDialog<RenameDialog>("Renamed folder", "nameTextBox", "okButton");
            App.WaitFor(() => Node(parent.Id).Text == "Renamed folder");
            Assert.Equal("Renamed folder", parent.Title);
        }

        [Fact]
        public void AddAndRemoveStarOnSeveralRows()
        {
            DriveItem parent = NewFolder("Stars");
            DriveItem a = NewFile("star-a.txt", parent.Id);
            DriveItem b = NewFile("star-b.txt", parent.Id);
            ShowFolder(parent, 2);
            SelectRows("star-a.txt", "star-b.txt");
            Run("addStarListViewContextMenuItem_Click", Form, EventArgs.Empty);
            App.WaitFor(() => a.Starred && b.Starred && Rows().All(r => r.EndsWith("★")));
            Assert.Equal(new[] { "star-a.txt     ★", "star-b.txt     ★" }, Rows());
            Assert.Contains("star-a.txt", Await(() => Api.GetFilesAsync("Starred", null)).Items.Select(f => f.Title));

            SelectRows("star-b.txt");
            Run("removeStarListViewContextMenuItem_Click", Form, EventArgs.Empty);
            App.WaitFor(() => !b.Starred && Rows()[1] == "star-b.txt");
            Assert.Equal(new[] { "star-a.txt     ★", "star-b.txt" }, Rows());
        }

        [Fact]
        public void TrashRestoreAndDeleteForever()
        {
            DriveItem parent = NewFolder("TrashHere");
            DriveItem file = NewFile("to-trash.txt", parent.Id);
            DriveItem folder = NewFolder("folder-to-trash", parent.Id);
            ShowFolder(parent, 2);
            SelectRows("to-trash.txt", "folder-to-trash");
            Run("trashListviewContextMenuItem_Click", Form, EventArgs.Empty);
            App.WaitFor(() => List.Items.Count == 0);
            Assert.True(file.ExplicitlyTrashed && folder.ExplicitlyTrashed);

            ClickNode(Node("Trash"), Await(() => Api.GetFilesAsync("Trash", null)).Items.Count);
            SelectRows("to-trash.txt");
            Run("restoreToolStripMenuItem_Click", Form, EventArgs.Empty);
            App.WaitFor(() => !file.Trashed && !Rows().Contains("to-trash.txt"));
            Assert.DoesNotContain("to-trash.txt", Rows());

            SelectRows("folder-to-trash");
            Handler("deleteForeverToolStripMenuItem_Click");
            App.WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f.Text == "Delete forever?"));
            App.Ui(() => Application.OpenForms.Cast<Form>().First(f => f.Text == "Delete forever?").Controls.OfType<Button>().First(c => c.Text.Contains("Yes")).PerformClick());
            App.WaitFor(() => !Rows().Contains("folder-to-trash"));
            Assert.Null(Store.Find(folder.Id));
        }

        [Fact]
        public void ItemsOwnedBySomeoneElseAreNotTrashed()
        {
            ClickNode(Node("Shared with me"), 1);
            SelectRows("theirs.txt");
            int uiThread = App.Ui(() => Thread.CurrentThread.ManagedThreadId);
            int clearedOn = 0;
            App.Ui(() =>
            {
                ToolStripStatusLabel label = Private.Get<ToolStripStatusLabel>(Form, "mainStatusBarLabel");
                label.TextChanged += (s, e) => { if (label.Text.Length == 0) clearedOn = Thread.CurrentThread.ManagedThreadId; };
            });
            Run("trashListviewContextMenuItem_Click", Form, EventArgs.Empty);
            Assert.StartsWith("Moving 'theirs.txt' to trash failed.", Status);
            Assert.Single(Rows());
            // The message is cleared later on the window's own thread.
            App.WaitFor(() => clearedOn != 0);
            Assert.Equal(uiThread, clearedOn);
            lock (Store)
            {
                Assert.False(Store.Items.Values.First(i => i.Title == "theirs.txt").Trashed);
            }
        }

        [Fact]
        public void CopyCutAndPasteWithKeysAndDragRowsOntoAFolder()
        {
            DriveItem source = NewFolder("ClipSource");
            DriveItem target = NewFolder("ClipTarget");
            DriveItem copied = NewFile("copied.txt", source.Id);
            DriveItem moved = NewFile("moved.txt", source.Id);
            DriveItem dropFolder = NewFolder("DropFolder", target.Id);
            ShowFolder(source, 2);
            Action<Keys> key = k => App.Ui(() => Private.Call(Form, "fileListView_KeyDown", List, new KeyEventArgs(k | Keys.Control)));

            // Pasted into its own folder, a copy is a new file named "Copy of ...".
            SelectRows("copied.txt");
            key(Keys.C);
            key(Keys.V);
            App.WaitFor(() => List.Items.Count == 3, 20, "copy in place");
            Assert.NotNull(Child(source, "Copy of copied.txt"));

            SelectRows("copied.txt");
            key(Keys.C);
            ShowFolder(target, 1);
            key(Keys.V);
            App.WaitFor(() => List.Items.Count == 2, 20, "copy elsewhere");
            Assert.Equal(2, copied.Parents.Count);

            ShowFolder(source, 3);
            SelectRows("moved.txt");
            Run("cutListviewItem_Click", Form, EventArgs.Empty);
            ShowFolder(target, 2);
            Run("pasteListviewItem_Click", Form, EventArgs.Empty);
            App.WaitFor(() => List.Items.Count == 3, 20, "cut");
            Assert.Equal(new[] { target.Id }, moved.Parents);

            // Rows dragged onto a folder row move into that folder.
            SelectRows("moved.txt");
            App.Ui(() =>
            {
                var data = new DataObject(typeof(ListView.SelectedListViewItemCollection).FullName, List.SelectedItems);
                Rectangle bounds = Row("DropFolder").Bounds;
                Point screen = List.PointToScreen(new Point(bounds.Left + 5, bounds.Top + bounds.Height / 2));
                Private.Call(Form, "fileListView_DragDrop", List, new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
            });
            App.WaitFor(() => moved.Parents.Contains(dropFolder.Id) && List.Items.Count == 2, 20, "drop");
        }

        [Fact]
        public void ShareAsViewerAndEditor()
        {
            DriveItem parent = NewFolder("ShareHere");
            DriveItem file = NewFile("shared-out.txt", parent.Id);
            ShowFolder(parent, 1);
            SelectRows("shared-out.txt");
            Handler("shareListviewMenuItem_Click");
            ShareDlg dialog = App.WaitForForm<ShareDlg>();
            App.Ui(() => Private.Get<Button>(dialog, "shareButton").PerformClick());
            Assert.Equal("Please enter an email address.", App.Ui(() => Private.Get<Label>(dialog, "statusLabel").Text));
            App.Ui(() =>
            {
                Private.Get<TextBox>(dialog, "emailTextBox").Text = "friend@example.net";
                Private.Get<Button>(dialog, "shareButton").PerformClick();
            });
            App.WaitFor(() => Private.Get<Label>(dialog, "statusLabel").Text == "Shared with friend@example.net as viewer.");
            App.Ui(() => dialog.Close());

            App.Ui(() => Private.Call(Form, "refreshWholeTreeview", Form, EventArgs.Empty));
            App.WaitFor(() => Node(parent.Id) != null);
            App.Ui(() => Tree.SelectedNode = Node(parent.Id));
            Assert.Contains(App.Ui(() => Private.Get<ContextMenuStrip>(Form, "treeViewFolderContextMenu").Items.Cast<ToolStripItem>().Select(i => i.Text)), t => t == "Share...");
            Handler("shareTreeviewMenuItem_Click");
            dialog = App.WaitForForm<ShareDlg>();
            App.Ui(() =>
            {
                Private.Get<TextBox>(dialog, "emailTextBox").Text = "editor@example.net";
                Private.Get<ComboBox>(dialog, "roleComboBox").SelectedIndex = 1;
                Private.Get<Button>(dialog, "shareButton").PerformClick();
            });
            App.WaitFor(() => Private.Get<Label>(dialog, "statusLabel").Text == "Shared with editor@example.net as editor.");
            App.Ui(() => dialog.Close());
            lock (Store)
            {
                Assert.Contains(file.Permissions, p => p.Value == "friend@example.net" && p.Role == "reader");
                Assert.Contains(parent.Permissions, p => p.Value == "editor@example.net" && p.Role == "writer");
            }
        }

        [Fact]
        public void MovesThatAreRefusedOrDoNothing()
        {
            DriveItem folder = NewFolder("MoveRules");
            DriveItem file = NewFile("stays.txt", folder.Id);
            DriveItem sub = NewFolder("SubRule", folder.Id);
            foreach (string target in new[] { "Latest 100 items", "Starred", "Trash", folder.Id, "" })
            {
                Assert.False(Await(() => Api.MoveFileToAnotherFolderAsync(file.Id, folder.Id, target, false)));
            }
            Assert.False(Await(() => Api.MoveFileToAnotherFolderAsync("", folder.Id, sub.Id, false)));

            var items = new DataForClipboard
            {
                isCopy = true,
                originalParentFolderId = folder.Id,
                fileList = new System.Collections.Generic.List<FileItemForCopy>
                {
                    new FileItemForCopy { fileId = file.Id, fileName = file.Title },
                    new FileItemForCopy { fileId = sub.Id, fileName = sub.Title, isFolder = true }
                }
            };
            // Copied into the same folder: the file is duplicated, the folder is skipped.
            Run("CopyItemsToNewFolder", items, folder.Id);
            lock (Store)
            {
                Assert.Equal(new[] { "Copy of stays.txt", "stays.txt", "SubRule" }, Store.Children(folder).Select(i => i.Title).OrderBy(t => t).ToArray());
            }
            // Cut into the same folder: nothing moves.
            items.isCopy = false;
            Run("MoveItemsToNewFolder", items, folder.Id);
            Assert.Equal(new[] { folder.Id }, file.Parents);
            // A folder is never moved into itself.
            Run("MoveItemsToNewFolder", items, sub.Id);
            Assert.Equal(new[] { folder.Id }, sub.Parents);
            Assert.Equal(new[] { sub.Id }, file.Parents);
        }
    }
}
