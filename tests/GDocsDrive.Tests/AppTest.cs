using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using StubServer;
using Xunit;
using File = Google.Apis.Drive.v2.Data.File;

namespace GDocsDrive.Tests
{
    /// <summary>
    /// A main window opened as Program.Main opens it, signed in to the fixture's StubServer, with helpers
    /// that drive it as a user would: clicks, menus, dialogs and keys reach its own handlers.
    /// </summary>
    [Collection("App")]
    public abstract class AppTest : IDisposable
    {
        protected readonly AppFixture App;
        protected readonly MainForm Form;
        protected readonly DriveStore Store;

        protected AppTest(AppFixture app)
        {
            App = app;
            Store = app.Server.Store;
            Form = app.Ui(() => { var form = new MainForm(); form.Show(); return form; });
            app.WaitFor(() => Form.Text.Contains(" - "));
        }

        public void Dispose()
        {
            App.Ui(() => Form.Close());
        }

        protected TreeView Tree { get { return Private.Get<TreeView>(Form, "driveTreeView"); } }
        protected ListView List { get { return Private.Get<ListView>(Form, "fileListView"); } }
        protected GDriveAPI Api { get { return Private.Get<GDriveAPI>(Form, "m_GDriveAPI"); } }
        protected string CurrentFolderId { get { return Private.Get<string>(Form, "m_currentListViewFolderId"); } }
        protected string Status { get { return App.Ui(() => Private.Get<ToolStripStatusLabel>(Form, "mainStatusBarLabel").Text); } }

        protected string[] Rows()
        {
            return App.Ui(() => List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        /// <summary>Runs a handler or method of the form on the UI thread and waits for its Task.</summary>
        protected object Run(string method, params object[] args)
        {
            object result = App.Ui(() => Private.Call(Form, method, args));
            var task = result as Task;
            if (task != null)
            {
                App.WaitFor(() => task.IsCompleted, 60);
                task.GetAwaiter().GetResult();
                return task.GetType().GetProperty("Result") != null ? task.GetType().GetProperty("Result").GetValue(task) : null;
            }
            return result;
        }

        protected T Await<T>(Func<Task<T>> call)
        {
            Task<T> task = App.Ui(call);
            App.WaitFor(() => task.IsCompleted, 60);
            return task.GetAwaiter().GetResult();
        }

        protected void Menu(string itemField)
        {
            App.UiLater(() => Private.Get<ToolStripMenuItem>(Form, itemField).PerformClick());
        }

        protected DriveItem NewFolder(string title, string parentId = "root")
        {
            lock (Store)
            {
                return Store.Add(title, DriveStore.FolderType, parentId);
            }
        }

        protected DriveItem NewFile(string title, string parentId, string content = "content", string mimeType = "text/plain")
        {
            lock (Store)
            {
                DriveItem item = Store.Add(title, mimeType, parentId);
                item.Content = System.Text.Encoding.UTF8.GetBytes(content);
                return item;
            }
        }

        /// <summary>Left-clicks a tree node, as a user does to show a folder, and waits for its rows.</summary>
        protected void ClickNode(TreeNode node, int expectedRows)
        {
            App.Ui(() =>
            {
                Rectangle bounds = node.Bounds;
                var args = new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, bounds.Left + 5, bounds.Top + bounds.Height / 2);
                Private.Call(Form, "driveTreeView_NodeMouseClick", Tree, args);
            });
            App.WaitFor(() => CurrentFolderId == node.Name && List.Items.Count == expectedRows);
        }

        protected TreeNode Node(string key)
        {
            return App.Ui(() => Tree.Nodes.Find(key, true).FirstOrDefault());
        }

        /// <summary>Opens a folder in the list as double-clicking its row in a search result does.</summary>
        protected void ShowFolder(DriveItem folder, int expectedRows)
        {
            Run("switchToNewFolder", new File { Id = folder.Id, Title = folder.Title, Labels = new File.LabelsData() });
            App.WaitFor(() => List.Items.Count == expectedRows);
        }

        protected ListViewItem Row(string text)
        {
            return App.Ui(() => List.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith(text)));
        }

        protected void SelectRows(params string[] texts)
        {
            App.Ui(() =>
            {
                foreach (ListViewItem item in List.Items)
                {
                    item.Selected = texts.Any(t => item.Text.StartsWith(t));
                }
                List.FocusedItem = List.SelectedItems[0];
            });
        }

        protected void DoubleClickRow(string text)
        {
            App.Ui(() =>
            {
                Rectangle bounds = Row(text).Bounds;
                Private.Call(Form, "fileListView_MouseDoubleClick", List, new MouseEventArgs(MouseButtons.Left, 2, bounds.Left + 5, bounds.Top + bounds.Height / 2, 0));
            });
        }

        /// <summary>Runs a menu handler as its entry does, for one that may open a modal dialog.</summary>
        protected void Handler(string method)
        {
            App.UiLater(() => Private.Call(Form, method, Form, EventArgs.Empty));
        }

        protected string[] BrowserLog()
        {
            return System.IO.File.Exists(App.BrowserLog) ? System.IO.File.ReadAllLines(App.BrowserLog) : new string[0];
        }

        protected static string TempDir()
        {
            string dir = Path.Combine(AppFixture.WorkDir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
