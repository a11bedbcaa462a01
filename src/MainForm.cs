/*
 * Drives a two-pane Google Drive browser: the tree on the left holds fixed shortcut nodes plus the
 * My Drive folder hierarchy, loaded one level ahead of what is expanded, and the list on the right
 * shows the contents of whichever folder, shortcut or search is current. Every navigation path
 * (tree click, double-click, breadcrumb button, back/forward, search) sets
 * m_currentListViewFolderId first and then fills the list, and a fill abandons itself when a newer
 * fill or navigation has started. Upload, download, copy, move, trash, rename and star actions go
 * through the GDriveAPI wrapper and then patch or reload the list and the affected tree nodes.
 * Files opened locally are recorded in s_editingFiles, and a 3-second timer pushes any that change
 * on disk back to Drive. Startup order matters: Load builds the fixed tree nodes and columns, then
 * Shown creates the history, authorizes the API, loads My Drive and shows the latest-items view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using GDocsDrive.Properties;
using Google.Apis.Drive.v2.Data;
using System.Threading.Tasks;
using System.Net.Http;
using System.Threading;
using System.Collections.Generic;
using File = Google.Apis.Drive.v2.Data.File;

namespace GDocsDrive
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The status bar label, exposed publicly so code outside the form can write transfer
        /// status to it; the constructor points it at mainStatusBarLabel once InitializeComponent
        /// has created that control.
        /// </summary>
        public ToolStripStatusLabel TransferStatusBarLabel { get; set; }

        /// <summary>
        /// Wrapper for all Drive calls. It is created in MainForm_Shown, which awaits its OAuthInit
        /// before the first tree or list request.
        /// </summary>
        private GDriveAPI m_GDriveAPI = null;

        /// <summary>
        /// Identifies what the list is showing: a Drive folder id, "root" for My Drive, the name of
        /// one of the seven shortcut nodes, or null while search results are shown. Listing and
        /// search loops compare against it after each await and stop when the user has navigated
        /// elsewhere. It starts empty, which F5 and the list refresh items treat as nothing to
        /// reload.
        /// </summary>
        private volatile string m_currentListViewFolderId = string.Empty;

        /// <summary>
        /// Back/forward history of FolderPathInfo entries, bound to the two toolbar buttons in
        /// MainForm_Shown. RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory records new
        /// locations through CurrentItem, and ConstructFolderPathInfoObjectByAddingSubFolder
        /// extends the current entry's path.
        /// </summary>
        private History<FolderPathInfo> m_navigateHistory = null;

        /// <summary>
        /// Breadcrumb buttons and "&gt;" separators appended to mainToolStrip for the current path,
        /// kept here so they can be removed before a new path is drawn, or trimmed when a
        /// breadcrumb is clicked.
        /// </summary>
        private List<ToolStripItem> m_folderPathToolStripItems = new List<ToolStripItem>();

        /// <summary>
        /// Token of the most recent list fill. ShowFilesInListViewAsync and performSearchAsync each
        /// store a fresh GUID and keep a local copy; after every await they compare the two and
        /// stop if another fill has started, so two overlapping loads never interleave their pages
        /// in the list.
        /// </summary>
        private volatile string m_LvRefreshingGUID = string.Empty;

        /// <summary>
        /// Column comparer. It is detached while the list is filled so rows keep the order Drive
        /// returned, and re-attached when a column header is clicked.
        /// </summary>
        private ListViewColumnSorter m_lvColumnSorter = null;

        /// <summary>
        /// The "My Drive" tree node. Its Name is "root", which also serves as the Drive id for the
        /// top of My Drive, so uploads and new folders on this node go to the Drive root.
        /// </summary>
        private TreeNode m_mydriveNode = null;

        /// <summary>
        /// Whether uploads ask Drive to convert files to Google formats. It is read from the stored
        /// setting at load and again each time the settings dialog closes.
        /// </summary>
        private volatile bool m_isConvertUploadFiles = false;

        /// <summary>
        /// Local temp copies of Drive files opened through openfileLocally, one entry per file id.
        /// It is shared with the upload timer; additions and the timer's snapshot copy are done
        /// under a lock on the list itself.
        /// </summary>
        public static List<FileInEdit> s_editingFiles = new List<FileInEdit>();

        /// <summary>
        /// Set while a timer tick is uploading changed files. The tick handler is async, so the
        /// timer can fire again during its awaits; this flag makes those later ticks return at once
        /// instead of uploading the same file a second time.
        /// </summary>
        private volatile bool m_bSyncingLocalFilesToCloud = false;

        /// <summary>
        /// List row currently highlighted as a drop target during a drag, remembered so its colors
        /// can be restored when the cursor moves to another row, leaves the list or drops.
        /// </summary>
        private ListViewItem lastListviewItemOver;

        /// <summary>
        /// Tree node currently highlighted as a drop target, paired with lastTreeNodeOverTime for
        /// hover-to-expand.
        /// </summary>
        private TreeNode lastTreeNodeOver;

        /// <summary>
        /// When the drag cursor first arrived over lastTreeNodeOver; DragOver expands that node
        /// once the cursor has stayed on it for more than one second.
        /// </summary>
        private DateTime lastTreeNodeOverTime;

        /// <summary>
        /// Creates the designer controls only; everything that needs the Drive API waits for
        /// MainForm_Shown.
        /// </summary>
        public MainForm()
        {
            // Required to initialize variables
            InitializeComponent();

            this.TransferStatusBarLabel = mainStatusBarLabel;
        }

        /// <summary>
        /// Runs before Shown, so the fixed tree nodes (Nodes[0] in particular) and the list columns
        /// already exist when Shown starts loading data. Nothing here calls Drive.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //Clear any left-over data for GlobalVars.UserAccountEmail in Registry possibly when the user uninstalled the program last time
            GlobalVars.UserAccountEmail = null;

            //Initialize ListView Comparer. This ListView Comparer can sort a listview by columns.
            m_lvColumnSorter = new ListViewColumnSorter();

            //Attach this ListView Comparer on fileListView
            this.fileListView.ListViewItemSorter = m_lvColumnSorter;

            //Initialize the contents in the TreeView 
            this.InitializeTreeViewWithBasicEntries();

            //Add columns to listview
            this.InitalizeListViewColumns();

            //Read the default setting from the Registry for that if the app should convert any uploading non-Google files to Google Docs Files
            this.m_isConvertUploadFiles = HelperUtilities.GetConvertUploadSetting();
        }

        /// <summary>
        /// Startup sequence once the window is visible. The history has to exist before
        /// RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory writes to it, and OAuthInit has
        /// to finish before the first Drive request. Being async void, the handler lets the window
        /// keep processing messages during each await.
        /// </summary>
        private async void MainForm_Shown(object sender, EventArgs e)
        {
            #region Initializing: TreeView, Listview, History
            this.m_navigateHistory = new History<FolderPathInfo>(this.backToolStripButton, this.forwardToolStripButton, 10);
            this.m_navigateHistory.AllowDuplicates = true;
            //Bind the event handler which is called when back or next buttons are clicked
            this.m_navigateHistory.GotoItem += new EventHandler<HistoryEventArgs<FolderPathInfo>>(history_GotoItem);

            //Start the timer for one-way syncing any modfied local files to GDrive  
            this.uploadEdittingFileTimer.Interval = 3 * 1000;  // 3 s
            // Starts the 3-second polling that uploads locally edited files; s_editingFiles stays
            // empty until a file is opened locally, so early ticks find nothing to do.
            this.uploadEdittingFileTimer.Start();

            //Deleting GDocsDrive Folder in temp if exists
            FileUtilities.CleanGDocsDriveTmpFolder();
            //By this point, we haven't obtain any valid access token yet
            this.m_GDriveAPI = new GDriveAPI(this);
            // Awaited before any folder request, since every GDriveAPI call after this point
            // relies on the authorization set up here.
            await this.m_GDriveAPI.OAuthInit();


            //Actually files at the top-level in My Drive are all with "root" as the parent id. Hence, do not need to add a node for Tree root on tree at this point.
            await AddTopLevelSubFoldersAsync();
            //Scroll to the top of the treeView
            this.driveTreeView.Nodes[0].EnsureVisible();


            //Add latest 100 items by default.
            List<FolderIdAndName> homepath = new List<FolderIdAndName>();
            // Both the current item and the single-entry breadcrumb path use the pseudo id "Latest
            // 100 items", which is also the Name of the first tree node, so
            // RelocateCurrentFolderInTreeView and the shortcut checks elsewhere recognise it.
            homepath.Add(new FolderIdAndName() { folderId = "Latest 100 items", folderName = "Latest 100 items" });
            FolderPathInfo defaultPath = new FolderPathInfo { FolderIdName = new FolderIdAndName() { folderId = "Latest 100 items", folderName = "Latest 100 items" }, FolderPath = homepath };
            RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory(defaultPath, true);

            // Set before the listing, since ShowFilesInListViewAsync returns at once when this
            // does not match the folder it was asked to show.
            m_currentListViewFolderId = "Latest 100 items";
            await ShowFilesInListViewAsync("Latest 100 items");
            #endregion

            // Fetched from the API when no email is stored; Load cleared the stored value at
            // startup.
            if (string.IsNullOrEmpty(GlobalVars.UserAccountEmail))
            {
                string userAccountEmail = await m_GDriveAPI.GetUserAccountAsync();
                GlobalVars.UserAccountEmail = userAccountEmail;
            }

            // When the lookup returned nothing the title is left unchanged; otherwise the account
            // is appended after " - ".
            if (!string.IsNullOrEmpty(GlobalVars.UserAccountEmail))
            {
                //Show the account that the app is currently linked with in the title of this app
                this.Text = this.Text + " - " + GlobalVars.UserAccountEmail;
            }
        }

        #region TreeView Related

        /// <summary>
        /// Builds the fixed top level of the tree. Each shortcut node's Name equals its text and is
        /// used as a pseudo folder id throughout the form. Image indices follow treeviewImageList:
        /// 0 latest, 1 shared, 2 starred, 3 trash, 4 to 6 document, spreadsheet and presentation, 7
        /// drive; real folder nodes added later use 8.
        /// </summary>
        private void InitializeTreeViewWithBasicEntries()
        {
            //Initialize ImageLists for TreeView
            this.driveTreeView.ImageList = this.treeviewImageList;
            this.driveTreeView.ShowLines = false;

            //Add root-level folders (such as "Latest100 items" to the first level under TreeView's root node. These items are not actually the subfolders in Google Drive, but shortcuts that provide functions such as displaying the latest100 items.
            this.driveTreeView.Nodes.Add("Latest 100 items", "Latest 100 items", 0, 0);
            this.driveTreeView.Nodes.Add("Shared with me", "Shared with me", 1, 1);
            this.driveTreeView.Nodes.Add("Starred", "Starred", 2, 2);
            this.driveTreeView.Nodes.Add("Trash", "Trash", 3, 3);
            this.driveTreeView.Nodes.Add("Google Docs", "Google Docs", 4, 4);
            this.driveTreeView.Nodes.Add("Google Sheets", "Google Sheets", 5, 5);
            this.driveTreeView.Nodes.Add("Google Slides", "Google Slides", 6, 6);

            //Add a node to the treeView with "My Drive" as a root node
            m_mydriveNode = new TreeNode("My Drive", 7, 7);
            // "root" is the Drive alias for the top of My Drive, so this node's Name can be passed
            // to GetSubFoldersAsync, uploads and folder creation like any other folder id.
            m_mydriveNode.Name = "root";
            driveTreeView.Nodes.Add(m_mydriveNode);
        }

        /// <summary>
        /// Fills My Drive's first level page by page. A failed page (null) is retried once after a
        /// short delay; a second failure returns with whatever pages already loaded and without
        /// expanding the node. Expanding at the end raises AfterExpand, which loads the next level
        /// so these folders show expand buttons.
        /// </summary>
        private async Task AddTopLevelSubFoldersAsync()
        {
            string pageToken = null;
            FileList fileList = null;
            do
            {
                fileList = await m_GDriveAPI.GetSubFoldersAsync("root", pageToken);
                if (fileList == null)
                {
                    await Task.Delay(1008); // Sleep 1008 milliseconds and resend the request only for one time
                    fileList = await m_GDriveAPI.GetSubFoldersAsync("root", pageToken);
                    if (fileList == null)
                    {
                        return;
                    }
                }
                pageToken = fileList.NextPageToken;

                // Folder nodes take the Drive id as Name and the title as text, which is what tree
                // lookups and breadcrumb path building rely on.
                foreach (File folderObj in fileList.Items)
                {
                    if (m_mydriveNode != null)
                    {
                        TreeNode subfolder = new TreeNode(folderObj.Title, 8, 8);
                        subfolder.Name = folderObj.Id;
                        m_mydriveNode.Nodes.Add(subfolder);
                    }
                }
            }
            while (fileList != null && !string.IsNullOrEmpty(pageToken));

            m_mydriveNode.Expand();
        }

        //Add the subfolders for a specified parent folder to the parent TreeNode, and display them in TreeView
        private async Task addSubFoldersToParentAsync(TreeNode parentFolderNode)
        {
            if (parentFolderNode == null)
            {
                return;
            }

            // Unlike the top level, all subfolders are requested in one call with no page token.
            // After two failures in a row the node keeps its existing children untouched.
            FileList fileList = await m_GDriveAPI.GetAllSubFoldersAsync(parentFolderNode.Name); //This HTTP request may fail.
            if (fileList == null)
            {
                await Task.Delay(1015); // Sleep 1015 milliseconds and resend the request only for one time
                fileList = await m_GDriveAPI.GetAllSubFoldersAsync(parentFolderNode.Name);
                if (fileList == null)
                {
                    return;
                }
            }

            // Children are cleared only after a successful fetch, so the node is rebuilt in
            // Drive's order and local nodes for folders gone from Drive disappear. Rebuilt
            // children start with no children of their own; those are loaded again only by the
            // AfterExpand pass that refreshTreeOfFolderAsync triggers.
            if (parentFolderNode != null)
            {
                //Remove existing subfolders from the parentFolderNode, then reconstruct the correct sequence of child nodes
                parentFolderNode.Nodes.Clear();
                foreach (File folderObj in fileList.Items)
                {
                    TreeNode subfolder = new TreeNode(folderObj.Title, 8, 8);
                    subfolder.Name = folderObj.Id;
                    parentFolderNode.Nodes.Add(subfolder);
                }
            }
        }

        //This function adds/refreshes all subfolders are present in GDrive to a parent node in TreeView
        private async Task refreshTreeOfFolderAsync(TreeNode parentFolderNode)
        {
            if (parentFolderNode == null)
            {
                return;
            }

            //Firstly, reload the subfolders of parentFolderNode from GDrive
            await addSubFoldersToParentAsync(parentFolderNode);

            //Subsequently collapse and re-expand parentFolderNode
            parentFolderNode.Collapse();
            // Clearing Tag before Expand makes AfterExpand treat the node as never loaded, so it
            // fetches subfolders for every rebuilt child and their expand buttons reappear.
            parentFolderNode.Tag = null;
            parentFolderNode.Expand();
        }

        /// <summary>
        /// Refreshes the subtree of the selected node. NodeMouseClick selects a node before showing
        /// its menu, so this is the node that was right-clicked; a null selection makes the refresh
        /// do nothing.
        /// </summary>
        private async void treeViewRefresh_Click(object sender, EventArgs e)
        {
            await refreshTreeOfFolderAsync(driveTreeView.SelectedNode);
        }

        /// <summary>
        /// Used by the empty-area tree menu. Only the My Drive subtree is reloaded; the shortcut
        /// nodes are fixed.
        /// </summary>
        private async void refreshWholeTreeview(object sender, EventArgs e)
        {
            if (m_mydriveNode != null)
            {
                await refreshTreeOfFolderAsync(m_mydriveNode);
            }
        }

        /// <summary>
        /// Used for the function of 'Refresh' in ListView's ContextMenu
        /// Only the group of files in a folder is refreshed. Irrelevant parts are kept unchanged
        /// </summary>
        private async void listViewRefresh_Click(object sender, EventArgs e)
        {
            // An empty id (nothing shown yet) and null (search results) both skip the reload.
            if (!string.IsNullOrEmpty(m_currentListViewFolderId))
            {
                await ShowFilesInListViewAsync(m_currentListViewFolderId);
            }
        }

        /// <summary>
        /// Event handler for when a tree view node is expanded
        /// </summary>
        private async void driveTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = e.Node;
            if (selectedNode.Tag == null) //Expand tree branch to visualize all subfolders for each collapsed one on first click of its expanding button
            {
                // Tag 1 marks the node as loaded, so collapsing and expanding it again does not
                // fetch until a refresh resets Tag to null. Loading runs one level ahead: the
                // node's own children are already present, and here each child fetches its
                // subfolders, one request after another.
                selectedNode.Tag = 1;
                foreach (TreeNode sub in selectedNode.Nodes)
                {
                    await addSubFoldersToParentAsync(sub);
                }
            }
        }

        /// <summary>
        /// Builds a breadcrumb path by walking Parent links up to the top level and inserting each
        /// node at the front. For a node Notes under Work under My Drive the path is [root/My
        /// Drive, Work, Notes], and FolderIdName is the Notes entry. A shortcut node yields a
        /// one-entry path.
        /// </summary>
        private FolderPathInfo constructFolderPathInfoObjectFromLeafNode(TreeNode selectedFolderNode)
        {
            List<FolderIdAndName> path = new List<FolderIdAndName>();
            //Construct folder path backwards from the selected leaf in TreeView
            TreeNode pathNode = selectedFolderNode;
            do
            {
                path.Insert(0, new FolderIdAndName { folderId = pathNode.Name, folderName = pathNode.Text });
                pathNode = pathNode.Parent;
            }
            while (pathNode != null);

            return new FolderPathInfo() { FolderIdName = new FolderIdAndName { folderId = selectedFolderNode.Name, folderName = selectedFolderNode.Text }, FolderPath = path };
        }

        // Triggered when a tree node is clicked
        private async void driveTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //Exclude the case when clicking '+-' button on a node
            if (e.Node.TreeView.HitTest(e.Location).Location == TreeViewHitTestLocations.PlusMinus)
            {
                return;
            }

            // If left has been clicked
            if (e.Button == MouseButtons.Left)
            {
                if (e.Node != null)
                {
                    TreeNode selectedFolderNode = e.Node;
                    driveTreeView.SelectedNode = selectedFolderNode;

                    string selectedFolderId = selectedFolderNode.Name;
                    if (selectedFolderId == m_currentListViewFolderId) //To avoid refreshing a folder which is already shown in ListView.
                    {
                        return;
                    }

                    // History and breadcrumbs are updated before the listing starts, and the
                    // current id is set before the await so the new listing's own checks accept it
                    // while any older listing still in flight stops.
                    FolderPathInfo folderPathInfo = constructFolderPathInfoObjectFromLeafNode(selectedFolderNode);
                    RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory(folderPathInfo, true);

                    m_currentListViewFolderId = selectedFolderId;
                    await ShowFilesInListViewAsync(selectedFolderId);
                }
            }
            // If right button has been clicked on a tree node, shows respective menus for different root or sub folders
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Right-click selects the node first, so the menu handlers, which all act on
                // SelectedNode, target the node that was clicked.
                driveTreeView.SelectedNode = e.Node;
                if (e.Node == null)
                {
                    return;
                }

                // Shortcut nodes get no context menu.
                if (e.Node.Name == "Latest 100 items" || e.Node.Name == "Shared with me" || e.Node.Name == "Starred" || e.Node.Name == "Trash"
                    || e.Node.Name == "Google Docs" || e.Node.Name == "Google Sheets" || e.Node.Name == "Google Slides")
                {
                    return;
                }
                else if (e.Node.Name == "root")  //'root' here refers to 'My Drive' on the UI 
                {
                    // My Drive gets a menu built on the spot without rename, trash, share or
                    // download. Its items reuse the same handlers as the designer menu, which act
                    // on SelectedNode, here the "root" node.
                    ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

                    ToolStripMenuItem newFolderMenuItem = new ToolStripMenuItem("New folder...", Resources.folder_16);
                    newFolderMenuItem.Click += new System.EventHandler(newFolderTreeViewMenuItem_Click);
                    contextMenuStrip.Items.Add(newFolderMenuItem);

                    ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
                    contextMenuStrip.Items.Add(toolStripSeparator);

                    ToolStripMenuItem uploadFilesMenuItem = new ToolStripMenuItem("Upload files...");
                    uploadFilesMenuItem.Click += new System.EventHandler(uploadFilesMenuItem_Click);
                    contextMenuStrip.Items.Add(uploadFilesMenuItem);

                    ToolStripMenuItem uploadFolderMenuItem = new ToolStripMenuItem("Upload folder...");
                    uploadFolderMenuItem.Click += new System.EventHandler(uploadFolderItem_Click);
                    contextMenuStrip.Items.Add(uploadFolderMenuItem);

                    ToolStripSeparator toolStripSeparator2 = new ToolStripSeparator();
                    contextMenuStrip.Items.Add(toolStripSeparator2);
                    ToolStripMenuItem refreshTreeMenuItem = new ToolStripMenuItem("Refresh", Resources.loading_16);
                    refreshTreeMenuItem.Click += new System.EventHandler(treeViewRefresh_Click);
                    contextMenuStrip.Items.Add(refreshTreeMenuItem);

                    contextMenuStrip.Show(Cursor.Position);
                }
                else
                {
                    // Every other node is a real folder and gets the designer menu with rename,
                    // trash, share, upload, download and refresh.
                    treeViewFolderContextMenu.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Right-click on empty tree space offers only a refresh of the My Drive subtree;
        /// right-clicks on nodes are handled by NodeMouseClick.
        /// </summary>
        private void driveTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo hittest = driveTreeView.HitTest(new Point(e.X, e.Y));
                if (hittest == null)
                {
                    return;
                }

                if (hittest.Node == null)
                {
                    ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                    ToolStripMenuItem refreshTreeMenuItem = new ToolStripMenuItem("Refresh", Resources.loading_16);
                    refreshTreeMenuItem.Click += new EventHandler(refreshWholeTreeview);
                    contextMenuStrip.Items.Add(refreshTreeMenuItem);
                    contextMenuStrip.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Selects the tree node for the folder now in the list, if one is loaded. Shortcut ids are
        /// searched among the top-level nodes only; other ids go through
        /// UIHelper.GetTreeNodeByFolderId. When no node is found the previous selection stays.
        /// </summary>
        private void RelocateCurrentFolderInTreeView(string currentFolderId)
        {
            if (currentFolderId == "Latest 100 items" || currentFolderId == "Shared with me" || currentFolderId == "Starred" ||
                currentFolderId == "Trash" || currentFolderId == "Google Docs" || currentFolderId == "Google Sheets" || currentFolderId == "Google Slides")
            {
                TreeNode selectedNode = driveTreeView.Nodes.Cast<TreeNode>().SingleOrDefault(r => r.Name == currentFolderId);
                if (selectedNode != null)
                {
                    driveTreeView.SelectedNode = selectedNode;
                    return;
                }
            }
            else
            {
                TreeNode selectedNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, currentFolderId);
                if (selectedNode != null)
                {
                    driveTreeView.SelectedNode = selectedNode;
                }
            }
        }

        #endregion

        #region ListView Related
        /// <summary>
        /// Column order fixes the sub-item indices used elsewhere: 0 name, 1 size, 2 owners, 3 last
        /// modified. The column click handler treats index 3 specially.
        /// </summary>
        private void InitalizeListViewColumns()
        {
            this.fileListView.Columns.Add("Name", 250);
            this.fileListView.Columns.Add("Size", 120);
            this.fileListView.Columns.Add("Owner", 120);
            this.fileListView.Columns.Add("Last modified", 150);

            this.fileListView.View = View.Details;
        }

        /// <summary>
        /// Lists a folder's contents into fileListView page by page. The sorter is removed so rows
        /// keep Drive's order and later inserts at index 0 stay at the top. Old rows are removed
        /// only when the first page arrives, so a failed first request leaves the previous contents
        /// in place.
        /// </summary>
        private async Task ShowFilesInListViewAsync(string parentFolderId)
        {
            this.fileListView.ListViewItemSorter = null;
            string pageToken = null;
            FileList fileList = null;

            // Listing a folder clears the search text, including when the listing is a refresh of
            // the same folder.
            if (!string.IsNullOrEmpty(searchTextBox.Text))
            {
                searchTextBox.Text = string.Empty;
            }

            // A new token for this fill; any earlier fill still awaiting a page sees the mismatch
            // and stops before touching the list.
            this.m_LvRefreshingGUID = Guid.NewGuid().ToString();
            string currentRefreshGUID = this.m_LvRefreshingGUID;

            bool isFirstPage = true;
            do
            {
                // Stops before requesting if the user navigated away while the previous page was
                // being added.
                if (this.m_currentListViewFolderId != parentFolderId)
                {
                    return;
                }

                fileList = await m_GDriveAPI.GetFilesAsync(parentFolderId, pageToken);
                // A null page is retried once after a short pause; a second failure ends the
                // listing and keeps the pages already shown.
                if (fileList == null)
                {
                    await Task.Delay(808); // Sleep 808 milliseconds to resend the request
                    fileList = await m_GDriveAPI.GetFilesAsync(parentFolderId, pageToken);
                    if (fileList == null)
                    {
                        break;
                    }
                }
                pageToken = fileList.NextPageToken;
                if (parentFolderId == "Latest 100 items") //For latest100items, there's no nextPageToken in return of the file list query.
                {
                    pageToken = null;
                }

                // Checked again after the await, because navigation or another fill may have
                // started while the request was in flight. Both checks are needed: a refresh of
                // the same folder leaves the id equal but changes the token.
                if (this.m_currentListViewFolderId != parentFolderId)
                {
                    return;
                }

                if (currentRefreshGUID != this.m_LvRefreshingGUID)
                {
                    return;
                }

                // Clearing here rather than before the first request keeps the old rows visible
                // until replacement data is ready.
                if (isFirstPage)
                {
                    this.fileListView.Items.Clear();
                    isFirstPage = false;
                }

                foreach (File fileObj in fileList.Items)
                {
                    //Add these files to ListView
                    addFileToListView(fileObj);
                }
            }
            while (fileList != null && !string.IsNullOrEmpty(pageToken));
        }

        /// <summary>
        /// Turns a Drive File into a row. The text is the title plus a five-space star suffix when
        /// starred ("Plan" becomes "Plan     ★"), then the size text, owners joined with ", "
        /// (owners A and B give "A, B"), and the short date of ModifiedDate or an empty cell. The
        /// File itself goes into Tag, which every other handler reads back.
        /// </summary>
        private ListViewItem constructListViewItemFromFile(File theFile)
        {
            string itemText = theFile.Title;
            if (theFile.Labels.Starred == true)
            {
                itemText += "     ★";
            }

            ListViewItem viewItem = new ListViewItem(itemText);

            viewItem.SubItems.Add(HelperUtilities.GetEasyReadFileSize(theFile.FileSize));
            string fileOwners = string.Empty;
            foreach (string owner in theFile.OwnerNames)
            {
                if (!string.IsNullOrEmpty(fileOwners))
                {
                    fileOwners += ", ";
                }

                fileOwners += owner;
            }
            viewItem.SubItems.Add(fileOwners);

            if (theFile.ModifiedDate != null)
            {
                viewItem.SubItems.Add(theFile.ModifiedDate.Value.ToShortDateString());
            }
            else
            {
                viewItem.SubItems.Add(string.Empty);
            }

            // Icon index comes from the MIME type; the large and small image lists hold the same
            // kinds in the same index order, so one index serves every view.
            viewItem.ImageIndex = HelperUtilities.GetImgIndex(theFile.MimeType);
            viewItem.Tag = theFile;

            return viewItem;
        }

        private void addFileToListView(File theFile)
        {
            ListViewItem viewItem = constructListViewItemFromFile(theFile);
            this.fileListView.Items.Add(viewItem);
        }

        /// <summary>
        /// Shows a just-created folder or file at the top without relisting; the row stays at index
        /// 0 because listing detaches the sorter.
        /// </summary>
        private void insertFileToListView(File theFile, int posIndex)
        {
            ListViewItem viewItem = constructListViewItemFromFile(theFile);

            fileListView.Items.Insert(posIndex, viewItem);
        }

        // Triggered when a column header in listview is clicked
        private void fileListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Re-attaching the sorter here is what turns sorting back on after a listing removed
            // it.
            fileListView.ListViewItemSorter = m_lvColumnSorter;

            if (e.Column == m_lvColumnSorter.SortColumn)
            {
                if (m_lvColumnSorter.order == SortOrder.Ascending)
                {
                    m_lvColumnSorter.order = SortOrder.Descending;
                }
                else
                {
                    m_lvColumnSorter.order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                m_lvColumnSorter.SortColumn = e.Column;
                // Index 3 is Last modified, so the first click on it shows newest first; any other
                // column starts ascending. A second click on the same column flips the order.
                if (e.Column == 3)
                {
                    m_lvColumnSorter.order = SortOrder.Descending;
                }
                else
                {
                    m_lvColumnSorter.order = SortOrder.Ascending;
                }
            }
            fileListView.Sort();
        }

        /// <summary>
        /// Keyboard shortcuts: Ctrl+A selects every row, Ctrl+C and Ctrl+X store the selection for
        /// copy or move, and Ctrl+V pastes into the folder being shown.
        /// </summary>
        private async void fileListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control)
            {
                //If Ctrl + A: select all items
                foreach (object item in fileListView.Items)
                {
                    ((ListViewItem)item).Selected = true;
                }
            }
            else if (e.KeyCode == Keys.C && e.Control)
            {
                addSelectedListviewItemsToClipBoard(true);
            }
            else if (e.KeyCode == Keys.X && e.Control)
            {
                addSelectedListviewItemsToClipBoard(false);
            }
            else if (e.KeyCode == Keys.V && e.Control)
            {
                await pasteToNewFolderFromClipboard();
            }
        }

        /// <summary>
        /// Tree menu upload: the target is the selected node, or My Drive when nothing is selected.
        /// </summary>
        private async void uploadFilesMenuItem_Click(object sender, EventArgs e)
        {
            string targetFolderId = "root";
            if (this.driveTreeView.SelectedNode != null)
            {
                targetFolderId = this.driveTreeView.SelectedNode.Name;
            }

            await selectFilesAndUploadAsync(targetFolderId);
        }

        /// <summary>
        /// List menu upload: the target is the folder in the list; an empty or null id (search
        /// results) falls back to My Drive.
        /// </summary>
        private async void uploadFilesToolStripButton_Click(object sender, EventArgs e)
        {
            string targetFolderId = "root";
            if (!string.IsNullOrEmpty(this.m_currentListViewFolderId))
            {
                targetFolderId = this.m_currentListViewFolderId;
            }

            await selectFilesAndUploadAsync(targetFolderId);
        }

        /// <summary>
        /// Lets the user pick files, then uploads them one at a time to targetFolderId with a
        /// progress form. Cancellation is checked before each file and also arrives as
        /// OperationCanceledException from UploadFileAsync; either way the form closes and the
        /// method returns without the final report or relisting. A null result or any other
        /// exception counts one error and the loop continues.
        /// </summary>
        private async Task selectFilesAndUploadAsync(string targetFolderId)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Select files to upload";
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // 0 is the mode every upload path in this form passes, and 1 every download path.
                UploadDownloadProgressForm progressForm = new UploadDownloadProgressForm(0);
                progressForm.Show(this);
                progressForm.m_transferringFileCount = ofd.FileNames.Length;

                // errorNum counts null results and exceptions; fileSerialNo numbers the files
                // actually attempted, starting at 1.
                int errorNum = 0;
                int fileSerialNo = 1;
                foreach (string fileName in ofd.FileNames)
                {
                    if (progressForm.m_cancelTokenSource.Token.IsCancellationRequested)
                    {
                        progressForm.Close();
                        return;
                    }

                    // Paths that no longer exist are skipped without an error and without
                    // advancing fileSerialNo: with a.txt, b.txt and c.txt chosen and b.txt
                    // deleted, the status reads "(1 of 3)" and then "(2 of 3)".
                    if (System.IO.File.Exists(fileName))
                    {
                        mainStatusBarLabel.Text = "Uploading '" + fileName + "'...   (" + fileSerialNo.ToString() + " of " + ofd.FileNames.Length.ToString() + ")";
                        try
                        {
                            File newFile = await this.m_GDriveAPI.UploadFileAsync(fileName, targetFolderId, this.m_isConvertUploadFiles, progressForm);
                            if (newFile == null)
                            {
                                errorNum++;
                            }
                            // Only files whose first parent is the folder on display are appended;
                            // the relisting at the end replaces these rows anyway.
                            if (newFile != null && newFile.Parents != null && newFile.Parents.Count > 0 && !string.IsNullOrEmpty(newFile.Parents[0].Id))
                            {
                                if (newFile.Parents[0].Id == this.m_currentListViewFolderId)
                                {
                                    this.addFileToListView(newFile);
                                }
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            // A cancel during a transfer closes the progress form and leaves the
                            // list as it is, with files finished earlier already appended.
                            progressForm.Close();
                            mainStatusBarLabel.Text = "";
                            return;
                        }
                        catch (Exception ex)
                        {
                            errorNum++;
                            ErrorLogHelper.LogErrorMsg("An error occurred when uploading file: " + fileName + ".", ex);
                        }

                        fileSerialNo++;
                    }
                }
                mainStatusBarLabel.Text = "";

                if (progressForm != null)
                {
                    // Reports the error count to the progress form once all files are done.
                    progressForm.UploadOrDownloadFinished(errorNum);
                }
                // Relisting happens only if the user is still viewing the target folder.
                if (m_currentListViewFolderId == targetFolderId)
                {
                    await ShowFilesInListViewAsync(targetFolderId);
                }
            }
        }

        /// <summary>
        /// The target always comes from the tree selection, including when this is chosen from a
        /// list menu; with no tree selection nothing happens.
        /// </summary>
        private async void uploadFolderItem_Click(object sender, EventArgs e)
        {
            if (driveTreeView.SelectedNode != null)
            {
                await uploadFolderToDriveAsync(driveTreeView.SelectedNode);
            }
        }

        /// <summary>
        /// Uploads a local folder tree under selectedNode's folder. The file count set on the
        /// progress form covers every file in the tree, so progress spans the whole recursive
        /// upload. Cancellation inside the recursion surfaces here as OperationCanceledException;
        /// any other exception stops the rest of the tree and counts a single error. Afterwards the
        /// list is relisted if it shows the target, and the node's subtree is rebuilt so the new
        /// folders appear.
        /// </summary>
        private async Task uploadFolderToDriveAsync(TreeNode selectedNode)
        {
            string targetFolderId = selectedNode.Name;

            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK) //Asynchronously start uploading files and folders
            {
                UploadDownloadProgressForm uploadPorgressForm = new UploadDownloadProgressForm(0);
                uploadPorgressForm.Show(this);

                int errNum = 0;
                string folderPath = dlg.SelectedPath;
                // A path that does not exist skips the upload but still reports completion and
                // refreshes the tree.
                if (!string.IsNullOrEmpty(folderPath) && System.IO.Directory.Exists(folderPath))
                {
                    //Count the total number
                    int fileCount = FileUtilities.GetFileCountForWholeFolder(dlg.SelectedPath);
                    uploadPorgressForm.m_transferringFileCount = fileCount;

                    try
                    {
                        await uploadAFolderAsync(folderPath, targetFolderId, uploadPorgressForm);
                    }
                    catch (OperationCanceledException)
                    {
                        uploadPorgressForm.Close();
                        mainStatusBarLabel.Text = "";
                    }
                    catch (Exception ex)
                    {
                        ErrorLogHelper.LogErrorMsg("An error occurred while uploading folder: " + folderPath + ".", ex);
                        errNum++;
                    }
                }
                mainStatusBarLabel.Text = "";

                if (uploadPorgressForm != null)
                {
                    uploadPorgressForm.UploadOrDownloadFinished(errNum);
                }
                //Refresh the listview if it shows the target folder
                if (m_currentListViewFolderId == targetFolderId)
                {
                    await ShowFilesInListViewAsync(targetFolderId);
                }
                //Refresh the Tree
                await refreshTreeOfFolderAsync(selectedNode);
            }
        }

        /// <summary>
        /// Recursively mirrors folderPath into Drive: creates a folder of the same name under
        /// targetFolderId, uploads its files, then recurses into each subdirectory with the new
        /// folder as parent. Returns the created folder, or null when the target id is empty or
        /// creation failed, in which case nothing under this path is uploaded. A null from
        /// UploadFileAsync is not counted here, and exceptions are not caught, so they end the
        /// whole upload in the caller.
        /// </summary>
        private async Task<File> uploadAFolderAsync(string folderPath, string targetFolderId, UploadDownloadProgressForm progressForm)
        {
            if (string.IsNullOrEmpty(targetFolderId))
            {
                return null;
            }

            // DirectoryInfo.Name gives the last path segment, so C:\Data\Photos creates a Drive
            // folder named Photos.
            string folderName = new DirectoryInfo(folderPath).Name;
            File addedFolder = await m_GDriveAPI.CreateFolderAsync(folderName, targetFolderId); // Create a folder under parent with the same name of the folder to upload
            if (addedFolder != null) //If created successfully, start uploading all its subfolders
            {
                // The new folder is shown at once only when its parent is the folder on display.
                if (addedFolder.Parents != null && addedFolder.Parents.Count > 0 && !string.IsNullOrEmpty(addedFolder.Parents[0].Id))
                {
                    if (addedFolder.Parents[0].Id == this.m_currentListViewFolderId)  // If the current place being shown in ListView is the target folder for uploading, add it to the end of the list and display it simultaneously
                    {
                        this.addFileToListView(addedFolder);
                    }
                }

                //1. Upload the files in this folder
                string[] localFilepathList = Directory.GetFiles(folderPath);
                foreach (string localFilePath in localFilepathList)
                {
                    // Thrown rather than returned so every level of the recursion unwinds to the
                    // caller's OperationCanceledException handler.
                    if (progressForm.m_cancelTokenSource.Token.IsCancellationRequested)
                    {
                        throw new OperationCanceledException();
                    }

                    if (System.IO.File.Exists(localFilePath))
                    {
                        mainStatusBarLabel.Text = "Uploading  '" + localFilePath + "'...  ";

                        File newFile = await m_GDriveAPI.UploadFileAsync(localFilePath, addedFolder.Id, m_isConvertUploadFiles, progressForm);
                        if (newFile != null)
                        {
                            if (newFile.Parents != null && newFile.Parents.Count > 0 && !string.IsNullOrEmpty(newFile.Parents[0].Id))
                            {
                                if (newFile.Parents[0].Id == this.m_currentListViewFolderId)
                                {
                                    this.addFileToListView(newFile);
                                }
                            }
                        }
                    }
                }

                //2. Upload subfolders under this folder
                string[] localSubfolderpathList = Directory.GetDirectories(folderPath);
                // Files go first, then subfolders, depth first: folder A holding file x and
                // subfolder B with file y uploads A, x, B, y in that order.
                foreach (string subfolder in localSubfolderpathList)
                {
                    await uploadAFolderAsync(subfolder, addedFolder.Id, progressForm); //Recur upload
                }
                return addedFolder;
            }
            return null;
        }

        /// <summary>
        /// Downloads the selected tree folder into a chosen local directory, under its title passed
        /// through GetNormalizedFolderName. The progress form gets a file count of 0 because the
        /// number of files in the Drive tree is not known beforehand. Cancellation closes the form;
        /// any other exception stops the download and counts one error.
        /// </summary>
        private async void treeViewDownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (driveTreeView.SelectedNode == null)
            {
                return;
            }

            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select the destination folder.";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                UploadDownloadProgressForm downloadProgressForm = new UploadDownloadProgressForm(1);
                downloadProgressForm.Show(this);

                int errNum = 0;
                string folderIdInGDrive = driveTreeView.SelectedNode.Name;
                string parentFolderPath = dlg.SelectedPath;
                if (!string.IsNullOrEmpty(parentFolderPath) && System.IO.Directory.Exists(parentFolderPath))
                {
                    downloadProgressForm.m_transferringFileCount = 0; // Set currently downloaded files count to 0

                    try
                    {
                        string folderPath = Path.Combine(parentFolderPath, HelperUtilities.GetNormalizedFolderName(driveTreeView.SelectedNode.Text)); // Construct the correct local folder path
                        await downloadAFolderAsync(folderPath, folderIdInGDrive, downloadProgressForm);
                    }
                    catch (OperationCanceledException)
                    {
                        downloadProgressForm.Close();
                        mainStatusBarLabel.Text = string.Empty;
                    }
                    catch (Exception ex)
                    {
                        ErrorLogHelper.LogErrorMsg("An error occurred while downloading folder: " + parentFolderPath + ".", ex);
                        errNum++;
                    }
                }
                mainStatusBarLabel.Text = string.Empty;

                if (downloadProgressForm != null)
                {
                    downloadProgressForm.UploadOrDownloadFinished(errNum);
                }
            }
        }

        /// <summary>
        /// Recreates one Drive folder locally and fills it. GetUnconflictFolderNameIfNameExist
        /// chooses the path actually created, so an existing local folder of that name is not
        /// written into; if creation fails, the whole subtree is skipped after logging. Contents
        /// are paged with one retry per failed page; subfolders recurse into their normalized names
        /// and other files download one at a time into the directory.
        /// </summary>
        private async Task downloadAFolderAsync(string folderPath, string folderIdInGDrive, UploadDownloadProgressForm progressForm)
        {
            if (string.IsNullOrEmpty(folderIdInGDrive))
            {
                return;
            }

            if (string.IsNullOrEmpty(folderPath))
            {
                return;
            }

            // Start making a directory with the same name in local hard drive
            string unconflictFolderPath = HelperUtilities.GetUnconflictFolderNameIfNameExist(folderPath);
            try
            {
                Directory.CreateDirectory(unconflictFolderPath);
            }
            catch (Exception ex)
            {
                GlobalVars.ErrorLogger.Error("An error occurred when creating folder: " + unconflictFolderPath + ". Error message: " + ex.Message);
                return;
            }

            // Pages are walked as in ShowFilesInListViewAsync but without the navigation checks,
            // so a download continues whatever the list shows.
            string pageToken = null;
            FileList fileList;
            do
            {
                fileList = await m_GDriveAPI.GetFilesAsync(folderIdInGDrive, pageToken); // Send List query for a specified fileId
                if (fileList == null)
                {
                    await Task.Delay(1049);  // Sleep 1049 milliseconds and send request again if timeout
                    fileList = await m_GDriveAPI.GetFilesAsync(folderIdInGDrive, pageToken);
                    if (fileList == null)
                    {
                        break;
                    }
                }
                pageToken = fileList.NextPageToken;

                foreach (File file in fileList.Items)
                {
                    // Checked before every item at every depth, and thrown so the recursion
                    // unwinds to the click handler.
                    if (progressForm.m_cancelTokenSource.Token.IsCancellationRequested)
                    {
                        throw new OperationCanceledException();
                    }

                    // Folders are told apart by Drive's folder MIME type, here and everywhere else
                    // in the form.
                    if (file.MimeType == "application/vnd.google-apps.folder")
                    {
                        string subFolderPath = Path.Combine(unconflictFolderPath, HelperUtilities.GetNormalizedFolderName(file.Title));
                        await downloadAFolderAsync(subFolderPath, file.Id, progressForm); // Recursion
                    }
                    else
                    {
                        // Status and progress name the file; DownloadFileToLocalFolderWithProgress
                        // writes it into the directory created above.
                        mainStatusBarLabel.Text = "Downloading to '" + Path.Combine(unconflictFolderPath, file.Title) + "'...";
                        progressForm.UpdateFileDisplayInfo(Path.GetFileName(file.Title));
                        await m_GDriveAPI.DownloadFileToLocalFolderWithProgress(file, unconflictFolderPath, progressForm);//Download the files one-by-one
                    }
                }
            }
            while (fileList != null && !string.IsNullOrEmpty(pageToken));  // While the nextPageToken is non-empty, these are all files for the commanded folder
        }

        /// <summary>
        /// Downloads every selected row into one chosen directory: folders through
        /// downloadAFolderAsync, files directly. Each item's failure counts one error and the loop
        /// moves on; cancellation closes the progress form and stops.
        /// </summary>
        private async void listviewDownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count == 0)
            {
                return;
            }

            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select the destination folder.";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string parentFolderPath = dlg.SelectedPath;
                if (!string.IsNullOrEmpty(parentFolderPath) && System.IO.Directory.Exists(parentFolderPath))
                {
                    UploadDownloadProgressForm downloadProgressForm = new UploadDownloadProgressForm(1);
                    downloadProgressForm.Show(this);

                    // A file count goes to the progress form only when several plain files are
                    // selected: three files give 3, while one file alone, or two items including a
                    // folder, give 0.
                    bool isCountingFunction = true;
                    //Determine if there's contain any subfolder in the fileList, if so, set isCountingFunction to false, because it's impossible to know the number of files, therefore using bar progress instead
                    if (fileListView.SelectedItems.Count > 1)
                    {
                        foreach (var item in fileListView.SelectedItems)
                        {
                            if (((File)((ListViewItem)item).Tag).MimeType == "application/vnd.google-apps.folder")
                            {
                                isCountingFunction = false;
                                break;
                            }
                        }
                    }
                    else //This condition means that there's only single file or folder which is selected now
                    {
                        isCountingFunction = false;
                    }

                    if (isCountingFunction == true)
                    {
                        downloadProgressForm.m_transferringFileCount = fileListView.SelectedItems.Count;
                    }
                    else
                    {
                        downloadProgressForm.m_transferringFileCount = 0;
                    }

                    int errorNum = 0;
                    foreach (ListViewItem item in fileListView.SelectedItems) // Iterate all selected files/folders and download them one by one
                    {
                        // A cancel requested between items stops the loop before the next one
                        // starts.
                        if (downloadProgressForm.m_cancelTokenSource.Token.IsCancellationRequested)
                        {
                            downloadProgressForm.Close();
                            mainStatusBarLabel.Text = string.Empty;
                            return;
                        }

                        File theFileOrFolder = (File)item.Tag;
                        if (theFileOrFolder != null && !string.IsNullOrEmpty(theFileOrFolder.Id))
                        {
                            try
                            {
                                if (theFileOrFolder.MimeType == "application/vnd.google-apps.folder")
                                {
                                    string folderPath = Path.Combine(parentFolderPath, HelperUtilities.GetNormalizedFolderName(theFileOrFolder.Title));
                                    await downloadAFolderAsync(folderPath, theFileOrFolder.Id, downloadProgressForm);
                                }
                                else
                                {
                                    mainStatusBarLabel.Text = "Downloading to '" + Path.Combine(parentFolderPath, theFileOrFolder.Title) + "'...";
                                    downloadProgressForm.UpdateFileDisplayInfo(Path.GetFileName(theFileOrFolder.Title));
                                    await m_GDriveAPI.DownloadFileToLocalFolderWithProgress(theFileOrFolder, parentFolderPath, downloadProgressForm);//Download the files one-by-one
                                }
                            }
                            catch (OperationCanceledException)
                            {
                                downloadProgressForm.Close();
                                mainStatusBarLabel.Text = "";
                                return;
                            }
                            catch (Exception ex)
                            {
                                errorNum++;
                                ErrorLogHelper.LogErrorMsg("An error occurred when downloading file: " + theFileOrFolder.Title + ".", ex);
                            }
                        }
                    }
                    mainStatusBarLabel.Text = string.Empty;

                    if (downloadProgressForm != null)
                    {
                        downloadProgressForm.UploadOrDownloadFinished(errorNum);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true, so logout and exit proceed without asking.
        /// </summary>
        private bool shouldExit()
        {
            return true;
        }

        /// <summary>
        /// Revokes the token, then restarts the application, which runs MainForm_Shown and
        /// OAuthInit again from the start.
        /// </summary>
        private async void logoutMenuItem_Click(object sender, EventArgs e) //Logout/switch account
        {
            if (shouldExit())
            {
                await m_GDriveAPI.RevokeOAuthToken();

                Application.Restart();
            }
        }

        /// <summary>
        /// Click this to exit the app
        /// </summary>
        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            if (shouldExit())
            {
                Application.Exit();
            }
        }

        private void checkForUpdateMenuItem_Click(object sender, EventArgs e)
        {
            UpdaterForm updaterForm = new UpdaterForm();
            updaterForm.ShowDialog();
            // ShowDialog does not dispose the form when it closes, so it is disposed here; the
            // license and about dialogs follow the same pattern.
            updaterForm.Dispose();
        }

        private void licenseKeyMenuItem_Click(object sender, EventArgs e)
        {
            LicenseForm lform = new LicenseForm();
            lform.ShowDialog();
            lform.Dispose();
        }

        /// <summary>
        /// Creates a folder under the selected tree node, or under My Drive when nothing is
        /// selected. The node is captured before the dialog so the refresh targets the node the
        /// menu was opened on. If the list shows that same folder and it is not a shortcut view,
        /// the new folder is inserted at the top instead of relisting.
        /// </summary>
        private async void newFolderTreeViewMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode parentNode = driveTreeView.SelectedNode;
            string parentFolderId;
            if (driveTreeView.SelectedNode == null)
            {
                parentFolderId = "root";
            }
            else
            {
                parentFolderId = driveTreeView.SelectedNode.Name;
            }

            FolderNameDialog dlg = new FolderNameDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string folderName = dlg.NewFolderName;
                File newFolder = await m_GDriveAPI.CreateFolderAsync(folderName, parentFolderId); // New folder's name
                if (newFolder != null)
                {
                    // Rebuilds the parent's tree node. With nothing selected, parentNode is null
                    // and refreshTreeOfFolderAsync returns at once.
                    await refreshTreeOfFolderAsync(parentNode);
                    if (m_currentListViewFolderId == parentFolderId)
                    {
                        if (m_currentListViewFolderId != "Latest 100 items" && m_currentListViewFolderId != "Shared with me" && m_currentListViewFolderId != "Starred"
                            && m_currentListViewFolderId != "Trash" && m_currentListViewFolderId != "Google Docs" && m_currentListViewFolderId != "Google Sheets" && m_currentListViewFolderId != "Google Slides")
                        {
                            insertFileToListView(newFolder, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// List menu new folder: a selected folder row becomes the parent, otherwise the folder on
        /// display. This item is offered only while a real folder is listed, so the fallback id is
        /// a Drive id.
        /// </summary>
        private async void newFolderListViewMenuItem_Click(object sender, EventArgs e)
        {
            string parentFolderId = null;
            if (fileListView.SelectedItems.Count <= 0)
            {
                parentFolderId = m_currentListViewFolderId;
            }
            else
            {
                File selectedFile = (File)fileListView.SelectedItems[0].Tag;
                if (selectedFile.MimeType == "application/vnd.google-apps.folder")
                {
                    parentFolderId = selectedFile.Id;
                }
                else
                {
                    parentFolderId = m_currentListViewFolderId;
                }
            }
            
            await createFolderThenRefreshListviewAndTreeview(parentFolderId);
        }

        /// <summary>
        /// Main New menu: any shortcut view maps to My Drive, otherwise the folder on display is
        /// the parent.
        /// </summary>
        private async void newFolderMainMenuItem_Click(object sender, EventArgs e)
        {
            string parentFolderId = null;
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "My Drive")
            {
                parentFolderId = "root";
            }
            else
            {
                parentFolderId = m_currentListViewFolderId;
            }

            await createFolderThenRefreshListviewAndTreeview(parentFolderId);
        }

        /// <summary>
        /// Shared by the list and main-menu paths: asks for a name, creates the folder, shows it at
        /// the top of the list when that folder is displayed and is not a shortcut view, then
        /// rebuilds the parent's tree node if it is loaded.
        /// </summary>
        private async Task createFolderThenRefreshListviewAndTreeview(string parentFolderId)
        {
            FolderNameDialog dlg = new FolderNameDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string folderName = dlg.NewFolderName;
                File newFolder = await m_GDriveAPI.CreateFolderAsync(folderName, parentFolderId); // New folder's name
                if (newFolder != null)
                {
                    if (m_currentListViewFolderId == parentFolderId)
                    {
                        if (m_currentListViewFolderId != "Latest 100 items" && m_currentListViewFolderId != "Shared with me" && m_currentListViewFolderId != "Starred" && m_currentListViewFolderId != "Trash"
                            && m_currentListViewFolderId != "Google Docs" && m_currentListViewFolderId != "Google Sheets" && m_currentListViewFolderId != "Google Slides")
                        {
                            insertFileToListView(newFolder, 0);
                        }
                    }
                    // A parent not loaded in the tree comes back null and is left alone.
                    TreeNode parentNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, parentFolderId);
                    if (parentNode != null)
                    {
                        await refreshTreeOfFolderAsync(parentNode);
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty Google Docs file. From a shortcut view it goes to My Drive, otherwise
        /// into the folder shown. It is then inserted at the top when the view would contain it:
        /// Latest 100 items and Google Docs do, the other shortcut views do not, and a real folder
        /// does when it is still the parent. Viewing Google Docs, the file lands in My Drive and
        /// appears at the top of the Google Docs list.
        /// </summary>
        private async void googleDocsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string parentFolderId;
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "My Drive")
            {
                parentFolderId = "root";
            }
            else
            {
                parentFolderId = m_currentListViewFolderId;
            }

            File newDocFile = await m_GDriveAPI.CreateNewFileAsync("application/vnd.google-apps.document", parentFolderId);
            if (newDocFile != null)
            {
                if (m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                    m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides")
                {
                    return;
                }
                else if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Google Docs")
                {
                    insertFileToListView(newDocFile, 0);
                }
                else if (m_currentListViewFolderId == parentFolderId)
                {
                    insertFileToListView(newDocFile, 0);
                }
            }
        }

        /// <summary>
        /// Same flow as the Docs handler for a spreadsheet; here Google Sheets is the shortcut view
        /// that shows the new file at once.
        /// </summary>
        private async void googleSheetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string parentFolderId;
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "My Drive")
            {
                parentFolderId = "root";
            }
            else
            {
                parentFolderId = m_currentListViewFolderId;
            }

            File newSheetFile = await m_GDriveAPI.CreateNewFileAsync("application/vnd.google-apps.spreadsheet", parentFolderId);
            if (newSheetFile != null)
            {
                if (m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" || m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Slides")
                {
                    return;
                }
                else if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Google Sheets")
                {
                    insertFileToListView(newSheetFile, 0);
                }
                else if (m_currentListViewFolderId == parentFolderId)
                {
                    insertFileToListView(newSheetFile, 0);
                }
            }
        }

        /// <summary>
        /// Same flow for a presentation; Google Slides is the shortcut view that shows it at once.
        /// </summary>
        private async void googleSlidesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string parentFolderId;
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "My Drive")
            {
                parentFolderId = "root";
            }
            else
            {
                parentFolderId = m_currentListViewFolderId;
            }

            File newSlidesFile = await m_GDriveAPI.CreateNewFileAsync("application/vnd.google-apps.presentation",
                    parentFolderId);
            if (newSlidesFile != null)
            {
                if (m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                    m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets")
                {
                    return;
                }
                else if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Google Slides")
                {
                    insertFileToListView(newSlidesFile, 0);
                }
                else if (m_currentListViewFolderId == parentFolderId)
                {
                    insertFileToListView(newSlidesFile, 0);
                }
            }
        }

        /// <summary>
        /// Same flow for a form; no shortcut view lists forms, so only Latest 100 items or the
        /// parent folder get the new row.
        /// </summary>
        private async void googleFormsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string parentFolderId;
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "My Drive")
            {
                parentFolderId = "root";
            }
            else
            {
                parentFolderId = m_currentListViewFolderId;
            }

            File newFormFile = await m_GDriveAPI.CreateNewFileAsync("application/vnd.google-apps.form",
                    parentFolderId);
            if (newFormFile != null)
            {
                if (m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                    m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "Google Sheets")
                {
                    return;
                }
                else if (m_currentListViewFolderId == "Latest 100 items")
                {
                    insertFileToListView(newFormFile, 0);
                }
                else if (m_currentListViewFolderId == parentFolderId)
                {
                    insertFileToListView(newFormFile, 0);
                }
            }
        }

        /// <summary>
        /// Same flow for a drawing; as with forms, only Latest 100 items or the parent folder get
        /// the new row.
        /// </summary>
        private async void googleDrawingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string parentFolderId;
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "My Drive")
            {
                parentFolderId = "root";
            }
            else
            {
                parentFolderId = m_currentListViewFolderId;
            }

            File newDrawingFile = await m_GDriveAPI.CreateNewFileAsync("application/vnd.google-apps.drawing",
                    parentFolderId);
            if (newDrawingFile != null)
            {
                if (m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                    m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == "Google Sheets")
                {
                    return;
                }
                else if (m_currentListViewFolderId == "Latest 100 items")
                {
                    insertFileToListView(newDrawingFile, 0);
                }
                else if (m_currentListViewFolderId == parentFolderId)
                {
                    insertFileToListView(newDrawingFile, 0);
                }
            }
        }

        /// <summary>
        /// Trashes each selected row in turn. Rows with OwnedByMe false are not sent; a status
        /// message says only the owner can delete them. A failed call is logged and that row stays.
        /// A trashed folder also loses its tree node, except the My Drive node. When the status bar
        /// has text, a background task clears it two seconds later through BeginInvoke, since the
        /// label may only be changed on the UI thread.
        /// </summary>
        private async void trashListviewContextMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ListView.SelectedListViewItemCollection coll = fileListView.SelectedItems;
            foreach (ListViewItem lvItem in coll)
            {
                File theFile = lvItem.Tag as File;
                if (theFile != null && !string.IsNullOrEmpty(theFile.Id))
                {
                    if (theFile.OwnedByMe == false)
                    {
                        mainStatusBarLabel.Text = "Moving '" + theFile.Title + "' to trash failed. Only the file owner has the right to delete this file.";
                    }
                    else
                    {
                        try
                        {
                            await m_GDriveAPI.TrashFileAsync(theFile.Id);
                        }
                        catch (Exception ex)
                        {
                            ErrorLogHelper.LogErrorMsg("Trashing '" + theFile.Title + "' failed.", ex);
                            continue;
                        }

                        lvItem.Remove();
                        if (theFile.MimeType == "application/vnd.google-apps.folder")
                        {
                            TreeNode foundTreeNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, theFile.Id);
                            if (foundTreeNode != null)
                            {
                                if (foundTreeNode.Name != "root")
                                {
                                    foundTreeNode.Remove();
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(mainStatusBarLabel.Text))
                    {
                        Task cleanStatusBarThread = Task.Factory.StartNew(() =>
                        {
                            Thread.Sleep(2000);
                            this.BeginInvoke(new Action(() => mainStatusBarLabel.Text = string.Empty));
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Trashes the selected tree folder. Shortcut nodes get no menu and My Drive's own menu has
        /// no trash item, so the node here is a real folder. After success the node is removed,
        /// along with any list row for the same folder id.
        /// </summary>
        private async void trashTreeviewContectMenuItem_Click(object sender, EventArgs e)
        {
            if (driveTreeView.SelectedNode == null)
            {
                return;
            }

            TreeNode trashingNode = driveTreeView.SelectedNode;
            string trashingFolderId = trashingNode.Name;
            if (string.IsNullOrEmpty(trashingFolderId))
            {
                return;
            }

            try
            {
                await m_GDriveAPI.TrashFileAsync(trashingFolderId);
            }
            catch (Exception ex)
            {
                ErrorLogHelper.LogErrorMsg("Trashing folder '" + trashingNode.Text + "' failed.", ex);
                return;
            }

            //Remove the folder from treeview
            trashingNode.Remove();
            //Also remove the folder from listview if it is displayed there
            foreach (ListViewItem lvItem in fileListView.Items)
            {
                File theFile = lvItem.Tag as File;
                if (theFile.MimeType == "application/vnd.google-apps.folder" && theFile.Id == trashingFolderId)
                {
                    lvItem.Remove();
                }
            }
        }

        /// <summary>
        /// Untrashes each selected row; the menu is offered only in the Trash view. There the row
        /// is removed, and a restored folder gets a node inserted first under each of its parents
        /// that is loaded in the tree. A failure is logged and that row stays.
        /// </summary>
        private async void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ListView.SelectedListViewItemCollection coll = fileListView.SelectedItems;
            foreach (ListViewItem lvItem in coll)
            {
                File theFile = lvItem.Tag as File;
                if (theFile != null && !string.IsNullOrEmpty(theFile.Id))
                {
                    try
                    {
                        File restoredFile = await m_GDriveAPI.UnTrashFileAsync(theFile.Id);
                        if (m_currentListViewFolderId == "Trash")
                        {
                            lvItem.Remove();
                        }

                        if (restoredFile.MimeType == "application/vnd.google-apps.folder" && restoredFile.Parents != null)
                        {
                            foreach (var parent in restoredFile.Parents)
                            {
                                if (!string.IsNullOrEmpty(parent.Id))
                                {
                                    TreeNode parentNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, parent.Id);
                                    if (parentNode != null)
                                    {
                                        TreeNode newFolderNode = new TreeNode(restoredFile.Title, 8, 8);
                                        newFolderNode.Name = restoredFile.Id;
                                        // Inserted at index 0 instead of rebuilding the parent, so
                                        // the restored folder sits at the top until that node is
                                        // next refreshed.
                                        parentNode.Nodes.Insert(0, newFolderNode);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLogHelper.LogErrorMsg("Restoring '" + theFile.Title + "' failed.", ex);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Asks once for the whole selection, naming the item when only one is selected, then
        /// deletes each permanently. Rows leave the list only in the Trash view; failures are
        /// logged and skipped.
        /// </summary>
        private async void deleteForeverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ListView.SelectedListViewItemCollection coll = fileListView.SelectedItems;
            string strMsg = string.Empty;
            if (coll.Count == 1)
            {
                strMsg = "Are you sure you want to delete '" + coll[0].Text + "' permanently?";
            }
            else
            {
                strMsg = "Are you sure you want to delete selected items permanently?";
            }

            if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(
                strMsg,
                "Delete forever?",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning))
            {
                foreach (ListViewItem lvItem in coll)
                {
                    File theFile = lvItem.Tag as File;
                    if (theFile != null && !string.IsNullOrEmpty(theFile.Id))
                    {
                        try
                        {
                            await m_GDriveAPI.DeleteFilePermanentlyAsync(theFile.Id);
                            if (m_currentListViewFolderId == "Trash")
                            {
                                lvItem.Remove();
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLogHelper.LogErrorMsg("Delete '" + theFile.Title + "' failed.", ex);
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the share dialog for the first selected row only; the using block disposes it when
        /// it closes.
        /// </summary>
        private void shareListviewMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            File theFileOrFolder = fileListView.SelectedItems[0].Tag as File;
            if (theFileOrFolder == null || string.IsNullOrEmpty(theFileOrFolder.Id))
            {
                return;
            }

            using (ShareDlg shareDlgUI = new ShareDlg(m_GDriveAPI, theFileOrFolder.Id))
            {
                shareDlgUI.ShowDialog();
            }
        }

        /// <summary>
        /// Shares the selected tree folder; reached only from the real-folder tree menu.
        /// </summary>
        private void shareTreeviewMenuItem_Click(object sender, EventArgs e)
        {
            if (driveTreeView.SelectedNode == null)
            {
                return;
            }

            string selectedFolderId = driveTreeView.SelectedNode.Name;
            if (string.IsNullOrEmpty(selectedFolderId))
            {
                return;
            }

            using (ShareDlg shareDlgUI = new ShareDlg(m_GDriveAPI, selectedFolderId))
            {
                shareDlgUI.ShowDialog();
            }
        }

        /// <summary>
        /// Puts the selection on the clipboard under a private format name as one DataForClipboard:
        /// copy or cut, the folder the rows came from (needed later as the source parent for
        /// moves), and id, title and folder flag for each row. Clipboard.Clear first drops any
        /// earlier content.
        /// </summary>
        private void addSelectedListviewItemsToClipBoard(bool bCopy)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            Clipboard.Clear();
            DataForClipboard copyPasteItems = new DataForClipboard
            {
                isCopy = bCopy,
                originalParentFolderId = m_currentListViewFolderId,
                fileList = new List<FileItemForCopy>()
            };

            foreach (ListViewItem item in fileListView.SelectedItems)
            {
                File theFile = item.Tag as File;
                if (theFile != null && !string.IsNullOrEmpty(theFile.Id))
                {
                    copyPasteItems.fileList.Add(new FileItemForCopy() { fileId = theFile.Id, fileName = theFile.Title, isFolder = (theFile.MimeType == "application/vnd.google-apps.folder") });
                }
            }

            Clipboard.SetData("LISTVIEWITMESFORCLIPBOARD", copyPasteItems);
        }

        private void copyListviewItem_Click(object sender, EventArgs e) //True Copy
        {
            addSelectedListviewItemsToClipBoard(true);
        }

        private void cutListviewItem_Click(object sender, EventArgs e) //False Copy
        {
            addSelectedListviewItemsToClipBoard(false);
        }

        private async void pasteListviewItem_Click(object sender, EventArgs e)
        {
            await pasteToNewFolderFromClipboard();
        }

        /// <summary>
        /// Pastes into the folder being listed. Shortcut views and search results (null) are
        /// refused. Items recorded by Copy go to CopyItemsToNewFolder, items recorded by Cut to
        /// MoveItemsToNewFolder; data of any other shape is ignored.
        /// </summary>
        private async Task pasteToNewFolderFromClipboard()
        {
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" ||
                m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides" || m_currentListViewFolderId == null)
            {
                return;
            }

            // Only data stored under the private format name by
            // addSelectedListviewItemsToClipBoard is read; other clipboard contents are ignored.
            if (Clipboard.ContainsData("LISTVIEWITMESFORCLIPBOARD"))
            {
                DataForClipboard copyPasteItems = Clipboard.GetData("LISTVIEWITMESFORCLIPBOARD") as DataForClipboard;
                if (copyPasteItems == null || copyPasteItems.fileList == null)
                {
                    return;
                }

                if (copyPasteItems.isCopy == true)
                {
                    await CopyItemsToNewFolder(copyPasteItems, m_currentListViewFolderId);
                }
                else
                {
                    await MoveItemsToNewFolder(copyPasteItems, m_currentListViewFolderId);
                }
            }
        }

        /// <summary>
        /// Pasting into the folder the items came from makes duplicates with CopyAFile, for files
        /// only, adding each at the top. Pasting elsewhere calls MoveFileToAnotherFolderAsync with
        /// last argument true (the cut path passes false), then relists the target if shown and
        /// rebuilds its tree node when a folder went across. The clipboard is cleared either way,
        /// so each copy is pasted once.
        /// </summary>
        private async Task CopyItemsToNewFolder(DataForClipboard copyPasteItems, string targetFolderId)
        {
            string originalFolderId = copyPasteItems.originalParentFolderId;
            List<FileItemForCopy> fileList = copyPasteItems.fileList;

            if (originalFolderId == targetFolderId) //Simply copy
            {
                foreach (FileItemForCopy fileItem in fileList)
                {
                    if (!fileItem.isFolder)
                    {
                        if (!string.IsNullOrEmpty(fileItem.fileName))
                        {
                            mainStatusBarLabel.Text = "Make a copy of " + fileItem.fileName + " ...";
                        }

                        File newCopiedFile = await m_GDriveAPI.CopyAFile(fileItem.fileId, fileItem.fileName);
                        if (newCopiedFile != null && m_currentListViewFolderId == targetFolderId)
                        {
                            //Add this copied file(s) to listview
                            this.insertFileToListView(newCopiedFile, 0);
                        }
                    }
                }
                mainStatusBarLabel.Text = string.Empty;
                Clipboard.Clear();
                return;
            }

            // One item named Notes shows "Copying Notes ...", three items show "Copying 3
            // items...".
            string opstatusText = "Copying ";
            if (fileList.Count == 1)
            {
                if (!string.IsNullOrEmpty(fileList[0].fileName))
                {
                    opstatusText += (fileList[0].fileName + " ...");
                }
            }
            else
            {
                opstatusText += (fileList.Count.ToString() + " items...");
            }

            mainStatusBarLabel.Text = opstatusText;
            bool hasFolderCopied = false;
            foreach (FileItemForCopy fileItem in fileList)
            {
                if (fileItem.fileId == targetFolderId) //Don't allow moving a folder into itself
                {
                    continue;
                }

                // Each item is sent separately; a false result is not reported, it only keeps that
                // item from setting hasFolderCopied.
                bool moveSuccessFlag = await m_GDriveAPI.MoveFileToAnotherFolderAsync(fileItem.fileId, originalFolderId, targetFolderId, true);
                if (moveSuccessFlag == true && fileItem.isFolder)
                {
                    hasFolderCopied = true;
                }
            }

            //Refresh listview and treeview.
            if (m_currentListViewFolderId == targetFolderId)
            {
                await ShowFilesInListViewAsync(m_currentListViewFolderId);
            }
            if (hasFolderCopied == true)
            {
                TreeNode targetTreeNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, targetFolderId);
                await this.refreshTreeOfFolderAsync(targetTreeNode);
            }

            Clipboard.Clear();
            mainStatusBarLabel.Text = string.Empty;
        }

        /// <summary>
        /// Cut and paste. Pasting back into the source folder changes nothing. Otherwise each item
        /// is moved, the target is relisted if shown, and when a folder moved both the source and
        /// target tree nodes are rebuilt; a node not loaded comes back null, which
        /// refreshTreeOfFolderAsync ignores.
        /// </summary>
        private async Task MoveItemsToNewFolder(DataForClipboard copyPasteItems, string targetFolderId)
        {
            string originalFolderId = copyPasteItems.originalParentFolderId;
            List<FileItemForCopy> fileList = copyPasteItems.fileList;
            if (originalFolderId == targetFolderId)  //No need to move
            {
                mainStatusBarLabel.Text = string.Empty;
                Clipboard.Clear();
                return;
            }

            string opstatusText = "Moving ";
            if (fileList.Count == 1)
            {
                if (!string.IsNullOrEmpty(fileList[0].fileName))
                {
                    opstatusText += (fileList[0].fileName + " ...");
                }
            }
            else
            {
                opstatusText += (fileList.Count.ToString() + " items...");
            }

            mainStatusBarLabel.Text = opstatusText;
            bool hasFolderMoved = false;
            foreach (FileItemForCopy fileItem in fileList)
            {
                if (fileItem.fileId == targetFolderId) //Don't allow moving a folder into itself
                {
                    continue;
                }

                bool moveSuccessFlag = await m_GDriveAPI.MoveFileToAnotherFolderAsync(fileItem.fileId, originalFolderId, targetFolderId, false);
                if (moveSuccessFlag == true && fileItem.isFolder)
                {
                    hasFolderMoved = true;
                }
            }

            //Refresh listview and treeview
            if (m_currentListViewFolderId == targetFolderId)
            {
                await ShowFilesInListViewAsync(m_currentListViewFolderId);
            }
            if (hasFolderMoved == true)
            {
                //Update Treeview
                TreeNode originalTreeNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, originalFolderId);
                await this.refreshTreeOfFolderAsync(originalTreeNode);
                TreeNode targetTreeNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, targetFolderId);
                await this.refreshTreeOfFolderAsync(targetTreeNode);
            }
            Clipboard.Clear();
            mainStatusBarLabel.Text = string.Empty;
        }

        /// <summary>
        /// Stars each selected row that is not already starred. The returned File replaces Tag so
        /// later checks see the new label, and the star suffix is appended; rows whose call returns
        /// null keep their old state.
        /// </summary>
        private async void addStarListViewContextMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            foreach (ListViewItem lvItem in fileListView.SelectedItems)
            {
                File attachedFile = lvItem.Tag as File;
                if (attachedFile != null && !string.IsNullOrEmpty(attachedFile.Id))
                {
                    // Already-starred rows are skipped, so the suffix is never appended twice.
                    if (attachedFile.Labels.Starred != true)
                    {
                        var newFile = await m_GDriveAPI.StarFileAsync(attachedFile, true);
                        if (newFile != null)
                        {
                            lvItem.Tag = newFile;
                            lvItem.Text += "     ★";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unstars starred rows and strips exactly the five-space star suffix that
        /// constructListViewItemFromFile appends; text without that suffix is left as is.
        /// </summary>
        private async void removeStarListViewContextMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            foreach (ListViewItem lvItem in fileListView.SelectedItems)
            {
                File attachedFile = lvItem.Tag as File;
                if (attachedFile != null && !string.IsNullOrEmpty(attachedFile.Id))
                {
                    if (attachedFile.Labels.Starred == true)
                    {
                        var newFile = await m_GDriveAPI.StarFileAsync(attachedFile, false);
                        if (newFile != null)
                        {
                            lvItem.Tag = newFile;
                            if (lvItem.Text.EndsWith("     ★"))
                            {
                                lvItem.Text = lvItem.Text.Substring(0, lvItem.Text.Length - "     ★".Length);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames a single selected row. The returned File replaces Tag, the text is rebuilt from
        /// the new title plus the star suffix when starred, and for a folder the loaded tree node
        /// is renamed too.
        /// </summary>
        private async void renameListviewContextMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count != 1)
            {
                return;
            }

            ListViewItem selectedItem = fileListView.SelectedItems[0];
            File selectedFile = (File)selectedItem.Tag;
            if (selectedFile == null || string.IsNullOrEmpty(selectedFile.Id))
            {
                return;
            }

            RenameDialog dlg = new RenameDialog();
            dlg.NewName = selectedFile.Title;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string newName = dlg.NewName;
                File renamedFile = await m_GDriveAPI.RenameFileAsync(selectedFile, newName);
                if (renamedFile != null)
                {
                    selectedItem.Tag = renamedFile;
                    selectedItem.Text = renamedFile.Title;
                    if (renamedFile.Labels.Starred == true)
                    {
                        selectedItem.Text += "     ★";
                    }

                    if (selectedFile.MimeType == "application/vnd.google-apps.folder")
                    {
                        TreeNode node = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, selectedFile.Id);
                        if (node != null)
                        {
                            node.Text = renamedFile.Title;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the selected tree folder by id, then updates the node text and any list row
        /// showing the same folder, keeping that row's star suffix and replacing its Tag.
        /// </summary>
        private async void renameTreeviewContextMenuItem_Click(object sender, EventArgs e)
        {
            if (driveTreeView.SelectedNode == null)
            {
                return;
            }

            TreeNode renamingNode = driveTreeView.SelectedNode;
            string selectedFolderId = renamingNode.Name;
            if (string.IsNullOrEmpty(selectedFolderId))
            {
                return;
            }

            RenameDialog dlg = new RenameDialog();
            dlg.NewName = driveTreeView.SelectedNode.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string newName = dlg.NewName;
                File renamedFolder = await m_GDriveAPI.RenameFileAsync(selectedFolderId, newName);
                if (renamedFolder != null)
                {
                    renamingNode.Text = renamedFolder.Title;
                    //Also change the name on ListView if the folder is also displayed in ListView at this moment
                    foreach (ListViewItem item in fileListView.Items)
                    {
                        File attachedFile = item.Tag as File;
                        if (attachedFile.MimeType == "application/vnd.google-apps.folder" && attachedFile.Id == renamedFolder.Id)
                        {
                            item.Text = renamedFolder.Title;
                            if (attachedFile.Labels.Starred == true)
                            {
                                item.Text += "     ★";
                            }
                            item.Tag = renamedFolder;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs a Drive search into the list. Setting the current id to null marks the list as
        /// showing search results; any navigation sets it to something else, which the loop notices
        /// at its next check and stops. At most three pages are added. When the last page fetched
        /// is empty, a no-match message stays for three seconds.
        /// </summary>
        private async Task performSearchAsync(string searchText)
        {
            this.m_currentListViewFolderId = null;

            this.fileListView.ListViewItemSorter = null;
            string pageToken = null;
            FileList fileList = null;

            this.m_LvRefreshingGUID = Guid.NewGuid().ToString();
            string currentRefreshGUID = this.m_LvRefreshingGUID;

            mainStatusBarLabel.Text = "Searching '" + searchText + "'...";
            fileListView.Items.Clear();
            // pageIdx counts pages added, so the check at the top of the fourth pass ends the
            // search after three.
            int pageIdx = 1;
            do
            {
                //Functionally cancel (sending request in background but don't display search results, only reduce overhead)
                if (this.m_currentListViewFolderId != null) //if not starting search as it was supposed to be after 'performSearchFromMenu'
                {
                    mainStatusBarLabel.Text = string.Empty;
                    return;
                }

                if (pageIdx > 3) //Only show search results from most relevant 300 files
                {
                    mainStatusBarLabel.Text = string.Empty;
                    return;
                }

                // Unlike folder listing, a failed page is not retried; the search simply ends.
                fileList = await m_GDriveAPI.searchFiles(searchText, pageToken);
                if (fileList == null)
                {
                    break;
                }
                pageToken = fileList.NextPageToken;

                // Checked again after the request, since the user may have navigated while it was
                // in flight.
                if (this.m_currentListViewFolderId != null) //if not starting search as it was supposed to be after 'performSearchFromMenu'
                {
                    mainStatusBarLabel.Text = string.Empty;
                    return;
                }

                // A newer search or listing has started and owns the list now.
                if (currentRefreshGUID != this.m_LvRefreshingGUID)
                {
                    mainStatusBarLabel.Text = string.Empty;
                    return;
                }

                foreach (File fileObj in fileList.Items)
                {
                    addFileToListView(fileObj);
                }

                pageIdx++;
            }
            while (fileList != null && !string.IsNullOrEmpty(pageToken));
            if (this.m_currentListViewFolderId == null && fileList != null && fileList.Items.Count == 0)
            {
                mainStatusBarLabel.Text = "None of your files or folders matched this search.";
                await Task.Delay(3000);
            }

            mainStatusBarLabel.Text = string.Empty;
        }

        /// <summary>
        /// Enter runs the trimmed text as a search; blank text does nothing. The status bar is
        /// cleared afterwards in both cases.
        /// </summary>
        private async void searchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) //if press 'Enter' key
            {
                string searchText = this.searchTextBox.Text.Trim();
                if (!string.IsNullOrEmpty(searchText))
                {
                    await performSearchAsync(searchText);
                }
                mainStatusBarLabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same as pressing Enter in the search box.
        /// </summary>
        private async void searchToolStripButton_Click(object sender, EventArgs e)
        {
            string searchText = this.searchTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(searchText))
            {
                await performSearchAsync(searchText);
            }
            mainStatusBarLabel.Text = string.Empty;
        }

        /// <summary>
        /// The view menu handlers change only the display mode; rows and sorting are untouched.
        /// </summary>
        private void largeIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileListView.View = View.LargeIcon;
        }

        private void smallIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileListView.View = View.SmallIcon;
        }

        private void listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileListView.View = View.List;
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fileListView.View = View.Details;
        }

        /// <summary>
        /// Re-evaluated each time the Help menu opens, so the License Key item disappears right
        /// after registration without a restart.
        /// </summary>
        private void helpToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            if (HelperUtilities.IsSoftwareRegistered())
            {
                this.licenseKeyMenuItem.Visible = false;
            }
            else
            {
                this.licenseKeyMenuItem.Visible = true;
            }
        }

        /// <summary>
        /// Opens the online help page with the default application.
        /// </summary>
        private void helpContentMenuItem_Click(object sender, EventArgs e)
        {
            HelperUtilities.OpenWithDefaultApp("https://www.appvendor.example/faq.html");
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
            aboutForm.Dispose();
        }

        /// <summary>
        /// Reloads the convert setting after the dialog closes so later uploads use whatever was
        /// saved.
        /// </summary>
        private void settingsMenuItem_Click(object sender, EventArgs e)
        {
            var settingsDialog = new SettingDialog();
            settingsDialog.ShowDialog();
            this.m_isConvertUploadFiles = HelperUtilities.GetConvertUploadSetting();
            settingsDialog.Dispose();
        }

        /// <summary>
        /// When SingleInstance.WM_SHOWFIRSTINSTANCE arrives the window is brought to the front;
        /// every message, that one included, still goes on to the base procedure.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
            {
                WinApiInterop.ShowToFront(this.Handle);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// F5 relists the current folder. KeyPreview is set on the form, so this fires whichever
        /// control has focus; with search results (null) or before anything is shown (empty) it
        /// does nothing.
        /// </summary>
        private async void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (!string.IsNullOrEmpty(m_currentListViewFolderId))
                {
                    await ShowFilesInListViewAsync(m_currentListViewFolderId);
                }
            }
        }

        /// <summary>
        /// Builds a context menu on right-click. On the focused row: the Trash view offers only
        /// Restore and Delete forever; a single selection gets open, rename, star, trash, share,
        /// download, copy and cut, plus new folder, uploads and paste in real folders; a multiple
        /// selection gets star, trash, download, copy, cut and paste. Elsewhere, in a real folder,
        /// a blank-area menu offers new folder, uploads, paste and refresh. Menus are built fresh
        /// each time so they match the current view and clipboard.
        /// </summary>
        private void fileListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (this.fileListView.FocusedItem != null)
                {
                    if (this.fileListView.FocusedItem.Bounds.Contains(e.Location))
                    {
                        if (m_currentListViewFolderId == "Trash")
                        {
                            ContextMenuStrip cms = new ContextMenuStrip();
                            ToolStripMenuItem restoreContextMenuItem = new ToolStripMenuItem("&Restore", null, new EventHandler(restoreToolStripMenuItem_Click));
                            ToolStripMenuItem deleteForeverContextMenuItem = new ToolStripMenuItem("&Delete forever", null, new EventHandler(deleteForeverToolStripMenuItem_Click));
                            cms.Items.Add(restoreContextMenuItem);
                            cms.Items.Add(deleteForeverContextMenuItem);

                            cms.Show(this.fileListView, e.Location);

                            return;
                        }

                        if (fileListView.SelectedItems.Count == 1)
                        {
                            File theSelectedObj = (File)fileListView.SelectedItems[0].Tag;
                            ContextMenuStrip cms = new ContextMenuStrip();

                            //Add different sets of menu items for folders and files
                            if (theSelectedObj.MimeType == "application/vnd.google-apps.folder")
                            {
                                ToolStripMenuItem openContextMenuItem = new ToolStripMenuItem("&Open", null, new EventHandler(openFolderToolStripMenuItem_Click));
                                cms.Items.Add(openContextMenuItem);
                            }
                            else
                            {
                                ToolStripMenuItem openWithDefaultAppContextMenuItem = new ToolStripMenuItem("Open with a default local application", null, new EventHandler(openFileWithDefaultLocalAppToolStripMenuItem_Click));
                                ToolStripMenuItem openWithAppContextMenuItem = new ToolStripMenuItem("Open locally with...", null, new EventHandler(openFileLocallyByChooseAppToolStripMenuItem_Click));
                                ToolStripMenuItem openOnlineContextMenuItem = new ToolStripMenuItem("&Open in Google Docs", null, new EventHandler(openFileOnlineToolStripMenuItem_Click));

                                // Google-native files get the online item in bold and everything
                                // else the local default-app item, matching what a double-click
                                // does for each kind.
                                if (theSelectedObj.MimeType == "application/vnd.google-apps.document" || theSelectedObj.MimeType == "application/vnd.google-apps.presentation" || theSelectedObj.MimeType == "application/vnd.google-apps.spreadsheet"
                                    || theSelectedObj.MimeType == "application/vnd.google-apps.form" || theSelectedObj.MimeType == "application/vnd.google-apps.drawing")
                                {
                                    openOnlineContextMenuItem.Font = new Font(openOnlineContextMenuItem.Font, openOnlineContextMenuItem.Font.Style | FontStyle.Bold);
                                }
                                else
                                {
                                    openWithDefaultAppContextMenuItem.Font = new Font(openWithDefaultAppContextMenuItem.Font, openWithDefaultAppContextMenuItem.Font.Style | FontStyle.Bold);
                                }

                                cms.Items.Add(openWithDefaultAppContextMenuItem);
                                cms.Items.Add(openWithAppContextMenuItem);
                                cms.Items.Add(openOnlineContextMenuItem);
                            }

                            ToolStripMenuItem renameListviewMenuItem = new ToolStripMenuItem("&Rename...", null, new EventHandler(renameListviewContextMenuItem_Click));

                            ToolStripMenuItem addOrRemoveStarListViewMenuItem;
                            // The label follows the row's current star state, read from the File
                            // in Tag.
                            if (theSelectedObj.Labels.Starred != true)
                            {
                                addOrRemoveStarListViewMenuItem = new ToolStripMenuItem("&Add star", Resources.starred_16, new EventHandler(addStarListViewContextMenuItem_Click));
                            }
                            else
                            {
                                addOrRemoveStarListViewMenuItem = new ToolStripMenuItem("&Remove star", Resources.starred_16, new EventHandler(removeStarListViewContextMenuItem_Click));
                            }

                            ToolStripMenuItem trashListviewMenuItem = new ToolStripMenuItem("&Move to trash", Resources.trash_16, new EventHandler(trashListviewContextMenuItem_Click));
                            ToolStripMenuItem downloadListviewMenuItem = new ToolStripMenuItem("&Download...", null, new EventHandler(listviewDownloadToolStripMenuItem_Click));
                            ToolStripMenuItem shareListviewMenuItem = new ToolStripMenuItem("&Share...", null, new EventHandler(shareListviewMenuItem_Click));

                            cms.Items.Add(new ToolStripSeparator());
                            cms.Items.Add(renameListviewMenuItem);
                            cms.Items.Add(addOrRemoveStarListViewMenuItem);
                            cms.Items.Add(trashListviewMenuItem);
                            cms.Items.Add(shareListviewMenuItem);
                            cms.Items.Add(new ToolStripSeparator());
                            cms.Items.Add(downloadListviewMenuItem);

                            //Only show these items when a real folder is displayed in listview
                            if (m_currentListViewFolderId != "Latest 100 items" && m_currentListViewFolderId != "Shared with me" && m_currentListViewFolderId != "Starred" && m_currentListViewFolderId != "Trash"
                            && m_currentListViewFolderId != "Google Docs" && m_currentListViewFolderId != "Google Sheets" && m_currentListViewFolderId != "Google Slides" && !string.IsNullOrEmpty(m_currentListViewFolderId))
                            {
                                // Added only when a real folder is listed; the condition also
                                // excludes search results (null or empty).
                                ToolStripMenuItem newFolderListviewMenuItem = new ToolStripMenuItem("&New folder...", Resources.folder_16, new EventHandler(newFolderListViewMenuItem_Click));
                                ToolStripMenuItem uploadFilesMenuItem = new ToolStripMenuItem("&Upload files...", null, new EventHandler(uploadFilesToolStripButton_Click));
                                ToolStripMenuItem uploadFolderMenuItem = new ToolStripMenuItem("&Upload folder", null, new EventHandler(uploadFolderItem_Click));

                                cms.Items.Add(new ToolStripSeparator());
                                cms.Items.Add(newFolderListviewMenuItem);
                                cms.Items.Add(uploadFilesMenuItem);
                                cms.Items.Add(uploadFolderMenuItem);
                            }

                            ToolStripMenuItem copyListviewMenuItem = new ToolStripMenuItem("Copy", null, new EventHandler(copyListviewItem_Click));
                            ToolStripMenuItem cutListviewMenuItem = new ToolStripMenuItem("Cut", null, new EventHandler(cutListviewItem_Click));
                            cms.Items.Add(new ToolStripSeparator());
                            cms.Items.Add(copyListviewMenuItem);
                            cms.Items.Add(cutListviewMenuItem);

                            if (m_currentListViewFolderId != "Latest 100 items" && m_currentListViewFolderId != "Shared with me" && m_currentListViewFolderId != "Starred" && m_currentListViewFolderId != "Trash"
                            && m_currentListViewFolderId != "Google Docs" && m_currentListViewFolderId != "Google Sheets" && m_currentListViewFolderId != "Google Slides" && !string.IsNullOrEmpty(m_currentListViewFolderId) && Clipboard.ContainsData("LISTVIEWITMESFORCLIPBOARD") == true)
                            {
                                ToolStripMenuItem pasteListviewMenuItem = new ToolStripMenuItem("Paste", null, new EventHandler(pasteListviewItem_Click));
                                cms.Items.Add(pasteListviewMenuItem);
                            }

                            // Refresh is left out for search results, since there is no folder id
                            // to relist.
                            if (!string.IsNullOrEmpty(m_currentListViewFolderId))
                            {
                                ToolStripMenuItem refreshListviewMenuItem = new ToolStripMenuItem("&Refresh", Resources.loading_16, new EventHandler(listViewRefresh_Click));
                                cms.Items.Add(new ToolStripSeparator());
                                cms.Items.Add(refreshListviewMenuItem);
                            }

                            cms.Show(this.fileListView, e.Location);
                            return;
                        }
                        else  //selectedItems.Count > 1
                        {
                            ContextMenuStrip cms = new ContextMenuStrip();
                            ToolStripMenuItem addOrRemoveStarListViewMenuItem;
                            // Add star is offered when at least one selected row is unstarred;
                            // only when all are starred does the menu offer Remove star.
                            bool doAddStarOrNot = false;
                            foreach (var item in fileListView.SelectedItems)
                            {
                                if (((File)((ListViewItem)item).Tag).Labels.Starred != true)
                                {
                                    doAddStarOrNot = true;
                                    break;
                                }
                            }
                            if (doAddStarOrNot == true)
                            {
                                addOrRemoveStarListViewMenuItem = new ToolStripMenuItem("&Add star", Resources.starred_16, new EventHandler(addStarListViewContextMenuItem_Click));
                            }
                            else
                            {
                                addOrRemoveStarListViewMenuItem = new ToolStripMenuItem("&Remove star", Resources.starred_16, new EventHandler(removeStarListViewContextMenuItem_Click));
                            }

                            ToolStripMenuItem trashListviewMenuItem = new ToolStripMenuItem("&Move to trash", Resources.trash_16, new EventHandler(trashListviewContextMenuItem_Click));
                            ToolStripMenuItem downloadListviewMenuItem = new ToolStripMenuItem("&Download...", null, new EventHandler(listviewDownloadToolStripMenuItem_Click));
                            cms.Items.Add(addOrRemoveStarListViewMenuItem);
                            cms.Items.Add(trashListviewMenuItem);
                            cms.Items.Add(new ToolStripSeparator());
                            cms.Items.Add(downloadListviewMenuItem);

                            ToolStripMenuItem copyListviewMenuItem = new ToolStripMenuItem("Copy", null, new EventHandler(copyListviewItem_Click));
                            ToolStripMenuItem cutListviewMenuItem = new ToolStripMenuItem("Cut", null, new EventHandler(cutListviewItem_Click));
                            cms.Items.Add(new ToolStripSeparator());
                            cms.Items.Add(copyListviewMenuItem);
                            cms.Items.Add(cutListviewMenuItem);

                            if (m_currentListViewFolderId != "Latest 100 items" && m_currentListViewFolderId != "Shared with me" && m_currentListViewFolderId != "Starred" && m_currentListViewFolderId != "Trash"
                                && m_currentListViewFolderId != "Google Docs" && m_currentListViewFolderId != "Google Sheets" && m_currentListViewFolderId != "Google Slides" && !string.IsNullOrEmpty(m_currentListViewFolderId) && Clipboard.ContainsData("LISTVIEWITMESFORCLIPBOARD") == true)
                            {
                                ToolStripMenuItem pasteListviewMenuItem = new ToolStripMenuItem("Paste", null, new EventHandler(pasteListviewItem_Click));
                                cms.Items.Add(pasteListviewMenuItem);
                            }

                            cms.Show(this.fileListView, e.Location);
                            return;
                        }
                    }
                }

                // Blank-area right-clicks in shortcut views get no menu.
                if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred"
                    || m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides")
                {
                    return;
                }

                // An empty id means nothing has been listed yet, so no menu is shown.
                if (!string.IsNullOrEmpty(m_currentListViewFolderId))
                {
                    ContextMenuStrip cms = new ContextMenuStrip();
                    ToolStripMenuItem newFolderListviewMenuItem = new ToolStripMenuItem("&New folder...", Resources.folder_16, new EventHandler(newFolderListViewMenuItem_Click));
                    ToolStripMenuItem uploadFilesMenuItem = new ToolStripMenuItem("&Upload files...", null, new EventHandler(uploadFilesToolStripButton_Click));
                    ToolStripMenuItem uploadFolderMenuItem = new ToolStripMenuItem("&Upload folder", null, new EventHandler(uploadFolderItem_Click));
                    ToolStripMenuItem refreshListviewMenuItem = new ToolStripMenuItem("&Refresh", Resources.loading_16, new EventHandler(listViewRefresh_Click));

                    cms.Items.Add(newFolderListviewMenuItem);
                    cms.Items.Add(uploadFilesMenuItem);
                    cms.Items.Add(uploadFolderMenuItem);
                    cms.Items.Add(new ToolStripSeparator());

                    if (m_currentListViewFolderId != "Latest 100 items" && m_currentListViewFolderId != "Shared with me" && m_currentListViewFolderId != "Starred" && m_currentListViewFolderId != "Trash"
                        && m_currentListViewFolderId != "Google Docs" && m_currentListViewFolderId != "Google Sheets" && m_currentListViewFolderId != "Google Slides" && !string.IsNullOrEmpty(m_currentListViewFolderId) && Clipboard.ContainsData("LISTVIEWITMESFORCLIPBOARD") == true)
                    {
                        ToolStripMenuItem pasteListviewMenuItem = new ToolStripMenuItem("Paste", null, new EventHandler(pasteListviewItem_Click));
                        cms.Items.Add(pasteListviewMenuItem);
                    }

                    cms.Items.Add(refreshListviewMenuItem);
                    cms.Show(this.fileListView, e.Location);
                }
            }
        }

        //Download the file to local temp folder, and read/open it by an associated app if available
        private async Task openfileLocally(File attachedFile, bool bOpenByDefault)
        {
            // The file is downloaded to a temp path first; when that returns an empty path nothing
            // is registered or opened.
            mainStatusBarLabel.Text = "Downloading " + attachedFile.Title + "...";
            string filePath = await m_GDriveAPI.DownloadFileToTmpPathAsync(attachedFile);
            mainStatusBarLabel.Text = string.Empty;
            // A file the user may not edit still opens; only this status message warns about it.
            if (attachedFile.Editable != true)
            {
                mainStatusBarLabel.Text = "Warning: You do not have the right to edit this file, but you may still open and read it.";
            }
            if (!string.IsNullOrEmpty(filePath))
            {
                // Registering the file is what lets uploadEdittingFileTimer_Tick push local edits
                // back: the entry keeps the temp path, Drive id and the write time right after
                // download as the baseline for change detection.
                FileInEdit fInEdit = new FileInEdit();
                fInEdit.FileLocalPath = filePath;
                fInEdit.FileId = attachedFile.Id;
                fInEdit.MimeType = attachedFile.MimeType;
                fInEdit.ETag = attachedFile.ETag;
                fInEdit.LastWriteTime = System.IO.File.GetLastWriteTime(filePath);

                //Lock the list for advoiding being modified by other async tasks while being iterated
                lock (s_editingFiles)
                {
                    s_editingFiles.RemoveAll(f => f.FileId == fInEdit.FileId); //Remove duplicate items if exists
                    // Reopening the same file replaces its entry, so the baseline resets to the
                    // fresh download.
                    s_editingFiles.Add(fInEdit);
                }

                if (bOpenByDefault == true)
                {
                    try
                    {
                        // OpenWithDefaultApp on a path uses the shell association for its extension and
                        // throws when there is none. The fallback shows the Windows "Open with"
                        // chooser through rundll32 and the OpenAs_RunDLL entry point of
                        // shell32.dll. If that also fails, a message box is the only result and
                        // the entry stays registered.
                        HelperUtilities.OpenWithDefaultApp(filePath);
                    }
                    catch (Exception)
                    {
                        try
                        {
                            //Prompt the user to choose a default app which opens the file.
                            string systemDirPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.System), "shell32.dll");
                            string arguments = systemDirPath + ",OpenAs_RunDLL " + filePath;
                            Process.Start("rundll32.exe", arguments);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("This file cannot be opened by local applications. You can try to open it online or download it.", "No application available for opening this file",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                else //if bOpenByDefault is false, user should pick an app to open the given file
                {
                    // The choose-app path reverses the order: the Open with chooser first, the
                    // default association as fallback, and a message box if both fail.
                    try
                    {
                        //Prompt the user to choose a default app which opens the file.
                        string systemDirPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.System), "shell32.dll");
                        string arguments = systemDirPath + ",OpenAs_RunDLL " + filePath;
                        Process.Start("rundll32.exe", arguments);
                    }
                    catch (Exception)
                    {
                        try //Derterministically open the file by default app..
                        {
                            HelperUtilities.OpenWithDefaultApp(filePath);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("This file cannot be opened by local applications. You can try to open it online or download it.", "No application available for opening this file",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a folder row in the list. Trashed folders and the folder already shown are
        /// ignored. While a folder is listed, the breadcrumb path is the current history path plus
        /// this folder. While search results show (null id), the path comes from the folder's tree
        /// node if it is loaded, or else is a one-entry path holding just this folder.
        /// </summary>
        private async Task switchToNewFolder(File newFolderFileObj)
        {
            if (newFolderFileObj.Labels.Trashed == true)
            {
                return; //file is in trash
            }

            if (m_currentListViewFolderId == newFolderFileObj.Id)
            {
                return; //File is already displayed in the listview
            }

            if (m_currentListViewFolderId != null) // Files are displayed in ListView now
            {
                this.m_currentListViewFolderId = newFolderFileObj.Id;
                FolderPathInfo fpInfo = ConstructFolderPathInfoObjectByAddingSubFolder(newFolderFileObj);
                RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory(fpInfo, true);

                // Called after the id is set so the tree selection follows the list.
                RelocateCurrentFolderInTreeView(m_currentListViewFolderId);
                await ShowFilesInListViewAsync(newFolderFileObj.Id);
            }
            else //Search results are displayed in ListView
            {
                this.m_currentListViewFolderId = newFolderFileObj.Id;

                //Construct the folder path from current selection in treeview to root node in treeview, in the backward order
                TreeNode selectedFolderNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, this.m_currentListViewFolderId);
                if (selectedFolderNode != null)
                {
                    FolderPathInfo folderPathInfo = constructFolderPathInfoObjectFromLeafNode(selectedFolderNode);
                    RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory(folderPathInfo, true);

                    RelocateCurrentFolderInTreeView(m_currentListViewFolderId);
                }
                else
                {
                    List<FolderIdAndName> newPath = new List<FolderIdAndName>();
                    newPath.Insert(0, new FolderIdAndName { folderId = m_currentListViewFolderId, folderName = newFolderFileObj.Title });
                    FolderPathInfo folderPathInfo = new FolderPathInfo() { FolderIdName = new FolderIdAndName { folderId = m_currentListViewFolderId, folderName = newFolderFileObj.Title }, FolderPath = newPath };
                    RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory(folderPathInfo, true);
                }

                await ShowFilesInListViewAsync(newFolderFileObj.Id);
            }
        }

        /// <summary>
        /// Double-click: folders open in the list, Google-native files open their AlternateLink
        /// with the default handler, and any other file is downloaded and opened locally with its
        /// default application.
        /// </summary>
        private async void fileListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem clickedItem = fileListView.HitTest(e.X, e.Y).Item;
            if (clickedItem != null)
            {
                File attachedFile = (File)clickedItem.Tag;
                if (attachedFile != null && !string.IsNullOrEmpty(attachedFile.Id))
                {
                    if (attachedFile.MimeType == "application/vnd.google-apps.folder")
                    {
                        await switchToNewFolder(attachedFile);
                    }
                    else
                    {
                        if (attachedFile.MimeType == "application/vnd.google-apps.document" || attachedFile.MimeType == "application/vnd.google-apps.presentation" || attachedFile.MimeType == "application/vnd.google-apps.spreadsheet"
                        || attachedFile.MimeType == "application/vnd.google-apps.form" || attachedFile.MimeType == "application/vnd.google-apps.drawing")
                        {
                            HelperUtilities.OpenWithDefaultApp(attachedFile.AlternateLink);
                        }
                        else
                        {
                            await openfileLocally(attachedFile, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Context menu Open for a single selected folder; delegates to switchToNewFolder.
        /// </summary>
        private async void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count == 1)
            {
                File selectedFolderObj = (File)fileListView.SelectedItems[0].Tag;
                if (m_currentListViewFolderId == selectedFolderObj.Id)
                {
                    return; // File is already displayed in the listview
                }

                if (selectedFolderObj != null && !string.IsNullOrEmpty(selectedFolderObj.Id))
                {
                    await switchToNewFolder(selectedFolderObj);
                }
            }
        }

        /// <summary>
        /// Extends the current history entry's path by one folder without walking the tree, so it
        /// also works for folders not loaded there. Path [My Drive, Work] plus Notes gives [My
        /// Drive, Work, Notes]. The list is copied, leaving the history entry unchanged, and a
        /// current history item must exist, which startup provides.
        /// </summary>
        private FolderPathInfo ConstructFolderPathInfoObjectByAddingSubFolder(File subFolder)
        {
            //Different approach from constructFolderPathInfoObjectFromLeafNode() which constructs folder path backwards
            List<FolderIdAndName> newPath = new List<FolderIdAndName>(m_navigateHistory.CurrentItem.FolderPath);
            newPath.Add(new FolderIdAndName { folderId = subFolder.Id, folderName = subFolder.Title });
            return new FolderPathInfo() { FolderIdName = new FolderIdAndName { folderId = subFolder.Id, folderName = subFolder.Title }, FolderPath = newPath };
        }

        //Download and open ('start') it with local applications
        private async void openFileWithDefaultLocalAppToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ListViewItem clickedItem = fileListView.SelectedItems[0];
            if (clickedItem != null)
            {
                File attachedFile = (File)clickedItem.Tag;
                if (attachedFile != null)
                {
                    if (attachedFile.MimeType == "application/vnd.google-apps.folder")
                    {
                        return; // can't download a folder
                    }

                    await openfileLocally(attachedFile, true);
                }
            }
        }

        /// <summary>
        /// Same as the default-app item, but the user picks the application first.
        /// </summary>
        private async void openFileLocallyByChooseAppToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ListViewItem clickedItem = fileListView.SelectedItems[0];
            if (clickedItem != null)
            {
                File attachedFile = (File)clickedItem.Tag;
                if (attachedFile != null)
                {
                    if (attachedFile.MimeType == "application/vnd.google-apps.folder")
                    {
                        return; // can't download a folder
                    }

                    await openfileLocally(attachedFile, false);
                }
            }
        }

        /// <summary>
        /// Opens the Drive web link of the first selected file without downloading it.
        /// </summary>
        private void openFileOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ListViewItem clickedItem = fileListView.SelectedItems[0];
            if (clickedItem != null)
            {
                File attachedFile = (File)clickedItem.Tag;
                if (attachedFile != null)
                {
                    if (attachedFile.MimeType == "application/vnd.google-apps.folder")
                    {
                        return; // can't open a folder online
                    }

                    HelperUtilities.OpenWithDefaultApp(attachedFile.AlternateLink);
                }
            }
        }

        /// <summary>
        /// Polled every 3 seconds: uploads local temp copies changed since their recorded write
        /// time. It works on a snapshot of s_editingFiles taken under the lock, so files opened
        /// meanwhile are picked up on a later tick. A file counts as changed when its UTC write
        /// time is later than the stored one; after a successful UpdateFileAsync the stored time is
        /// advanced so the same edit is not sent twice. Missing temp files are skipped.
        /// </summary>
        private async void uploadEdittingFileTimer_Tick(object sender, EventArgs e)
        {
            // The flag is for separating the synchronizations of automatic upload and gdrive sync because gdrive sync already upload the modified files
            if (m_bSyncingLocalFilesToCloud)
            {
                return;
            }

            // Check if there's any file modified
            bool flagCloudFileModified = false;
            if (s_editingFiles.Count > 0)
            {
                // Set before the first await; the reset at the end runs on every path that gets
                // past the check above.
                m_bSyncingLocalFilesToCloud = true;

                List<FileInEdit> copiedEditingFilesInfo;
                lock (s_editingFiles)
                {
                    copiedEditingFilesInfo = new List<FileInEdit>(s_editingFiles);
                }

                foreach (FileInEdit editingFileInfo in copiedEditingFilesInfo)
                {
                    string filepath = editingFileInfo.FileLocalPath;
                    if (System.IO.File.Exists(filepath))
                    {
                        // Both sides are compared in UTC, so local-time offsets do not affect the
                        // comparison.
                        DateTime currentModifiedTime = System.IO.File.GetLastWriteTimeUtc(filepath);
                        if (DateTime.Compare(editingFileInfo.LastWriteTime.ToUniversalTime(), currentModifiedTime) < 0) //Only when the local file was being modified, update this local file to cloud
                        {
                            string fileName = System.IO.Path.GetFileName(filepath);
                            mainStatusBarLabel.Text = "Uploading '" + fileName + "'...";

                            // If the update does not report success the stored time is kept, so
                            // the file is tried again on the next tick.
                            bool modified = await m_GDriveAPI.UpdateFileAsync(filepath, editingFileInfo.FileId);

                            mainStatusBarLabel.Text = string.Empty;
                            if (modified == true)
                            {
                                flagCloudFileModified = true;

                                //Update the last modified time in the list for a specified file id
                                FileInEdit foundFile = s_editingFiles.SingleOrDefault(f => f.FileId == editingFileInfo.FileId);
                                if (foundFile != null)
                                {
                                    foundFile.LastWriteTime = currentModifiedTime;
                                }
                            }
                        }
                    }

                    // Refresh curent listview only when any cloud files are updated, and not while
                    // search results (null) are shown
                    if (flagCloudFileModified && !string.IsNullOrEmpty(m_currentListViewFolderId))
                    {
                        await ShowFilesInListViewAsync(m_currentListViewFolderId);
                    }
                }
            }

            m_bSyncingLocalFilesToCloud = false;
        }

        /// <summary>
        /// Sets the first cursor effect for a drag entering the list: Move for rows dragged from
        /// this list, Copy for files dragged from the shell. DragOver recomputes the effect on
        /// every move and sets None for shortcut views and search results.
        /// </summary>
        private void fileListView_DragEnter(object sender, DragEventArgs e)
        {
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" || m_currentListViewFolderId == "Trash"
                || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides")
            {
                e.Effect = DragDropEffects.None;
            }

            if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
            {
                e.Effect = DragDropEffects.Move;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Uploads dropped local files and folders into targetFolderId, or into My Drive when it is
        /// empty. Each failure counts as one error, and the next dropped entry continues. A cancel
        /// closes the progress form and skips the remaining entries.
        /// </summary>
        private async Task UploadViaDragDrop(string[] filePathList, string targetFolderId)
        {
            if (string.IsNullOrEmpty(targetFolderId))
            {
                targetFolderId = "root";
            }

            UploadDownloadProgressForm uploadPorgressForm = new UploadDownloadProgressForm(0);
            uploadPorgressForm.Show(this);

            int errNum = 0;
            // The count covers every dropped file and every file inside dropped folders, so the
            // progress form spans the whole drop.
            int fileCount = FileUtilities.GetFileCountForFilesAndFolders(filePathList);
            uploadPorgressForm.m_transferringFileCount = fileCount;

            bool flagFolderCreated = false;
            foreach (string fileOrFolderPath in filePathList) //Upload all folders and files
            {
                if (string.IsNullOrEmpty(fileOrFolderPath))
                {
                    continue;
                }

                // Directories go through the recursive folder upload, anything else through
                // UploadFileAsync; flagFolderCreated notes that the tree may need rebuilding.
                FileAttributes attrib = System.IO.File.GetAttributes(fileOrFolderPath);
                if (attrib.HasFlag(System.IO.FileAttributes.Directory) && System.IO.Directory.Exists(fileOrFolderPath))
                {
                    flagFolderCreated = true;
                    try
                    {
                        await uploadAFolderAsync(fileOrFolderPath, targetFolderId, uploadPorgressForm);
                    }
                    catch (OperationCanceledException)
                    {
                        uploadPorgressForm.Close();
                        mainStatusBarLabel.Text = string.Empty;
                        break;
                    }
                    catch (Exception ex)
                    {
                        ErrorLogHelper.LogErrorMsg("An error occurred while uploading folder: " + fileOrFolderPath + ".", ex);
                        errNum++;
                    }
                }
                else
                {
                    mainStatusBarLabel.Text = "Uploading '" + fileOrFolderPath + "'...   ";
                    try
                    {
                        File uploadedFile = await m_GDriveAPI.UploadFileAsync(fileOrFolderPath, targetFolderId, m_isConvertUploadFiles, uploadPorgressForm);
                        if (uploadedFile == null)
                        {
                            errNum++;
                        }
                        if (uploadedFile != null && uploadedFile.Parents != null && uploadedFile.Parents.Count > 0 && !string.IsNullOrEmpty(uploadedFile.Parents[0].Id))
                        {
                            if (uploadedFile.Parents[0].Id == this.m_currentListViewFolderId)
                            {
                                // If the current place being shown in ListView is the target folder for uploading, add it to the end of the list and display it simultaneously
                                this.addFileToListView(uploadedFile);
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        uploadPorgressForm.Close();
                        mainStatusBarLabel.Text = string.Empty;
                        break;
                    }
                    catch (Exception ex)
                    {
                        errNum++;
                        ErrorLogHelper.LogErrorMsg("An error occurred when uploading file: " + fileOrFolderPath + ".", ex);
                    }
                }
            }
            mainStatusBarLabel.Text = "";

            if (uploadPorgressForm != null)
            {
                uploadPorgressForm.UploadOrDownloadFinished(errNum);
            }
            // Latest 100 items is relisted too, since fresh uploads appear in it.
            if (m_currentListViewFolderId == targetFolderId || m_currentListViewFolderId == "Latest 100 items")
            {
                await ShowFilesInListViewAsync(m_currentListViewFolderId);
            }
            // Only the target node is rebuilt, and only if it is loaded in the tree.
            if (flagFolderCreated)
            {
                TreeNode foundNode = UIHelper.GetTreeNodeByFolderId(driveTreeView, targetFolderId);
                if (foundNode != null)
                {
                    await refreshTreeOfFolderAsync(foundNode);
                }
            }
        }

        /// <summary>
        /// Drop on the list. Local files go to the folder row under the cursor if there is one,
        /// else to the folder on display. Rows dragged within the list go only onto a folder row:
        /// each is moved there from the current folder, removed from the list on success, and the
        /// source folder's tree node is rebuilt if a folder moved. Shortcut views reject both.
        /// </summary>
        private async void fileListView_DragDrop(object sender, DragEventArgs e)
        {
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" || m_currentListViewFolderId == "Trash"
                || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides")
            {
                return;
            }

            // The drop highlight is cleared first so it does not linger whichever branch runs.
            if (this.lastListviewItemOver != null)
            {
                this.lastListviewItemOver.BackColor = this.fileListView.BackColor;  //Restore the original color
                this.lastListviewItemOver.ForeColor = this.fileListView.ForeColor;  //Restore the original color
            }
            this.lastListviewItemOver = null;

            // Drag coordinates arrive in screen space and are converted to client coordinates
            // before hit testing.
            Point clientPoint = fileListView.PointToClient(new Point(e.X, e.Y));
            ListViewHitTestInfo info = fileListView.HitTest(clientPoint);
            if (info == null)
            {
                return;
            }

            ListViewItem targetItem = info.Item;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))  //Drag a local file into listview
            {
                string[] filepathlist = (string[])e.Data.GetData(DataFormats.FileDrop);
                string targetFolderId = null;

                if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me"
                    || m_currentListViewFolderId == "Starred" || m_currentListViewFolderId == "Trash" || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets"
                     || m_currentListViewFolderId == "Google Slides")
                {
                    targetFolderId = "root"; //"Save to My Drive by default
                }
                else
                {
                    targetFolderId = m_currentListViewFolderId;
                }

                if (targetItem != null)
                {
                    //If the targeted item is a folder, upload the dragged-in local files to the foler
                    File attachedFolder = (File)targetItem.Tag;
                    if (attachedFolder != null && attachedFolder.MimeType == "application/vnd.google-apps.folder")
                    {
                        targetFolderId = attachedFolder.Id;
                    }
                }

                await UploadViaDragDrop(filepathlist, targetFolderId);
            }

            if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))  //Drag the items from listview to the target folder which is shown in listview
            {
                if (targetItem != null)
                {
                    File attachedFolder = (File)targetItem.Tag;
                    if (attachedFolder == null || attachedFolder.MimeType != "application/vnd.google-apps.folder")
                    {
                        return;  //The target is not a folder
                    }
                    string targetFolderId = attachedFolder.Id;

                    ListView.SelectedListViewItemCollection sourceCollection = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
                    if (sourceCollection != null && sourceCollection.Count > 0)
                    {
                        string originalParentFolderId = m_currentListViewFolderId;
                        bool hasFolderMoved = false;
                        foreach (ListViewItem lvItem in sourceCollection)
                        {
                            File selectedFile = lvItem.Tag as File;
                            if (selectedFile.Id == targetFolderId) //Don't allow dragging a folder into itself
                            {
                                continue;
                            }
                            // This is the File overload of MoveFileToAnotherFolderAsync; the
                            // clipboard paths use the id overload with a copy flag.
                            bool moveSuccessFlag = await m_GDriveAPI.MoveFileToAnotherFolderAsync(selectedFile, originalParentFolderId, targetFolderId);
                            if (moveSuccessFlag == true)
                            {
                                // Rows are removed only if the list still shows the source folder
                                // after the await.
                                if (m_currentListViewFolderId == originalParentFolderId)
                                {
                                    fileListView.Items.Remove(lvItem);
                                }
                                if (selectedFile.MimeType == "application/vnd.google-apps.folder")
                                {
                                    hasFolderMoved = true;
                                }
                            }
                        }

                        //update treeview because the selected folder has been removed from the original parent folder
                        if (hasFolderMoved == true)
                        {
                            TreeNode originalTreeNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, originalParentFolderId);
                            if (originalTreeNode != null)
                            {
                                await this.refreshTreeOfFolderAsync(originalTreeNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the drag effect on every move. Shortcut views and search results refuse
        /// drops. Over a folder row the effect becomes Copy or Move and the row is painted white on
        /// DodgerBlue; the row is remembered so the previous one is restored when the cursor
        /// reaches another folder. Staying on the same row returns early without repainting.
        /// </summary>
        private void fileListView_DragOver(object sender, DragEventArgs e)
        {
            if (m_currentListViewFolderId == "Latest 100 items" || m_currentListViewFolderId == "Shared with me" || m_currentListViewFolderId == "Starred" || m_currentListViewFolderId == "Trash"
                || m_currentListViewFolderId == "Google Docs" || m_currentListViewFolderId == "Google Sheets" || m_currentListViewFolderId == "Google Slides")
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (m_currentListViewFolderId == null) //Current view is search results
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            Point clientPoint = fileListView.PointToClient(new Point(e.X, e.Y));
            ListViewHitTestInfo info = fileListView.HitTest(clientPoint);
            if (info == null)
            {
                return;
            }

            if (info.Item != null)
            {
                if (info.Item == this.lastListviewItemOver)
                {
                    return;
                }

                if (this.lastListviewItemOver != null && this.lastListviewItemOver.ForeColor != this.fileListView.ForeColor)
                {
                    this.lastListviewItemOver.BackColor = this.fileListView.BackColor;  //Restore the original color
                    this.lastListviewItemOver.ForeColor = this.fileListView.ForeColor;  //Restore the original color
                }


                // Non-folder rows get no highlight and no new effect, so the last effect set stays
                // in place.
                File attachedFile = (File)info.Item.Tag;
                if (attachedFile != null && attachedFile.MimeType == "application/vnd.google-apps.folder")
                {
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                    {
                        e.Effect = DragDropEffects.Move;
                    }

                    ListViewItem overItem = info.Item;
                    if (overItem.BackColor != Color.DodgerBlue)
                    {
                        overItem.BackColor = Color.DodgerBlue;
                        overItem.ForeColor = Color.White;
                    }
                    this.lastListviewItemOver = overItem;
                }
            }
        }

        /// <summary>
        /// Restores the highlighted row when the drag leaves the list; the ForeColor check skips a
        /// row already restored.
        /// </summary>
        private void fileListView_DragLeave(object sender, EventArgs e)
        {
            if (this.lastListviewItemOver != null && this.lastListviewItemOver.ForeColor != this.fileListView.ForeColor)
            {
                this.lastListviewItemOver.BackColor = this.fileListView.BackColor;  //Restore the original color
                this.lastListviewItemOver.ForeColor = this.fileListView.ForeColor;  //Restore the original color
            }
        }

        /// <summary>
        /// Starts a drag with the list's SelectedItems collection as the data; the drop handlers on
        /// both controls look for exactly that type to recognise an internal move.
        /// </summary>
        private void fileListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(this.fileListView.SelectedItems, DragDropEffects.Move);
        }

        /// <summary>
        /// First effect for drags entering the tree; DragOver refines it per node.
        /// </summary>
        private void driveTreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
            {
                e.Effect = DragDropEffects.Move;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Per-node feedback while dragging over the tree. Staying on one node for more than a
        /// second expands it: entering Work starts the clock, and a DragOver 1.2 seconds later,
        /// still on Work, expands it. The previous node's highlight is restored when the cursor
        /// moves on; shortcut nodes get None and no highlight, while real folders get Copy or Move
        /// and the highlight.
        /// </summary>
        private void driveTreeView_DragOver(object sender, DragEventArgs e)
        {
            Point clientPoint = driveTreeView.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo info = driveTreeView.HitTest(clientPoint);
            if (info == null)
            {
                return;
            }

            TreeNode overNode = info.Node;
            if (info.Node == null)
                return;

            if (overNode != null)
            {
                // Hover-to-expand applies only to drags carrying list rows or shell files.
                if (e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)) != null || e.Data.GetData(DataFormats.FileDrop) != null)
                {
                    if (overNode == this.lastTreeNodeOver)
                    {
                        TimeSpan ts = DateTime.Now.Subtract(this.lastTreeNodeOverTime);
                        if (ts.TotalSeconds > 1.0)
                        {
                            overNode.Expand();
                        }
                    }
                }

                if (overNode != this.lastTreeNodeOver && this.lastTreeNodeOver != null && this.lastTreeNodeOver.ForeColor != this.driveTreeView.ForeColor)
                {
                    this.lastTreeNodeOver.BackColor = this.driveTreeView.BackColor;  //Restore the original background color
                    this.lastTreeNodeOver.ForeColor = this.driveTreeView.ForeColor;  //Restore the original foreground color
                }

                if (overNode.Name == "Latest 100 items" || overNode.Name == "Shared with me" || overNode.Name == "Starred" || overNode.Name == "Trash"
                    || overNode.Name == "Google Docs" || overNode.Name == "Google Sheets" || overNode.Name == "Google Slides")
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                    {
                        e.Effect = DragDropEffects.Move;
                    }

                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    if (overNode.BackColor != Color.DodgerBlue)
                    {
                        overNode.BackColor = Color.DodgerBlue;
                        overNode.ForeColor = Color.White;
                    }
                }

                // The time is reset only when the node changes, which is what lets the one-second
                // check above accumulate.
                if (overNode != this.lastTreeNodeOver)
                {
                    this.lastTreeNodeOver = overNode;
                    this.lastTreeNodeOverTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Drop on a tree node. Shortcut nodes and nodes without a Name are refused. Local files
        /// and folders are uploaded into the node's folder; list rows are moved there from the
        /// folder on display, removed from the list on success, and if any folder moved both the
        /// target and source tree nodes are rebuilt.
        /// </summary>
        private async void driveTreeView_DragDrop(object sender, DragEventArgs e)
        {
            if (this.lastTreeNodeOver != null)
            {
                this.lastTreeNodeOver.BackColor = this.driveTreeView.BackColor;  //Restore the original background color
                this.lastTreeNodeOver.ForeColor = this.driveTreeView.ForeColor;  //Restore the original foreground color
            }
            this.lastTreeNodeOver = null;

            Point clientPoint = driveTreeView.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo info = driveTreeView.HitTest(clientPoint);
            if (info == null)
            {
                return;
            }

            if (info.Node != null)
            {
                TreeNode targetNode = info.Node;
                string targetFolderId = targetNode.Name;
                if (string.IsNullOrEmpty(targetFolderId))
                {
                    return;
                }

                if (targetFolderId == "Latest 100 items" || targetFolderId == "Shared with me" || targetFolderId == "Starred" || targetFolderId == "Trash"
                    || targetFolderId == "Google Docs" || targetFolderId == "Google Sheets" || targetFolderId == "Google Slides")
                {
                    return;
                }

                if (e.Data.GetDataPresent(DataFormats.FileDrop))  //Drag files from local machine to drive
                {
                    string[] filepathlist = (string[])e.Data.GetData(DataFormats.FileDrop);
                    await UploadViaDragDrop(filepathlist, targetFolderId);
                }

                if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))  //Drag items from listview to treeview
                {
                    ListView.SelectedListViewItemCollection sourceCollection = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
                    if (sourceCollection != null && sourceCollection.Count > 0)
                    {
                        // The source parent is whatever the list shows at drop time, which is
                        // where the dragged rows came from.
                        string originalParentFolderId = m_currentListViewFolderId;
                        bool hasFolderMoved = false;
                        foreach (ListViewItem lvItem in sourceCollection)
                        {
                            File selectedFile = lvItem.Tag as File;
                            if (selectedFile.Id == targetFolderId) //Don't allow dragging a folder into itself
                            {
                                continue;
                            }
                            bool moveSuccessFlag = await m_GDriveAPI.MoveFileToAnotherFolderAsync(selectedFile, originalParentFolderId, targetFolderId);
                            if (moveSuccessFlag == true)
                            {
                                if (m_currentListViewFolderId == originalParentFolderId)
                                {
                                    fileListView.Items.Remove(lvItem);
                                }
                                if (selectedFile.MimeType == "application/vnd.google-apps.folder")
                                {
                                    hasFolderMoved = true;
                                }
                            }
                        }

                        if (hasFolderMoved == true)
                        {
                            await this.refreshTreeOfFolderAsync(targetNode); //Update target folder
                            TreeNode originalTreeNode = UIHelper.GetTreeNodeByFolderId(this.driveTreeView, originalParentFolderId); //Update source folder
                            if (originalTreeNode != null)
                            {
                                await this.refreshTreeOfFolderAsync(originalTreeNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the highlighted node when the drag leaves the tree.
        /// </summary>
        private void driveTreeView_DragLeave(object sender, EventArgs e)
        {
            if (this.lastTreeNodeOver != null && this.lastTreeNodeOver.ForeColor != this.driveTreeView.ForeColor)
            {
                this.lastTreeNodeOver.BackColor = this.driveTreeView.BackColor;  //Restore the original background color
                this.lastTreeNodeOver.ForeColor = this.driveTreeView.ForeColor;  //Restore the original foreground color
            }
        }

        /// <summary>
        /// Back/forward navigation. Breadcrumbs are redrawn with addToHistory false so replaying an
        /// entry does not record a new one; then the list id and tree selection are set and the
        /// folder is relisted.
        /// </summary>
        private async void history_GotoItem(object sender, HistoryEventArgs<FolderPathInfo> e)
        {
            FolderPathInfo folderPathInfo = e.Item;
            RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory(folderPathInfo, false);

            m_currentListViewFolderId = folderPathInfo.FolderIdName.folderId;
            RelocateCurrentFolderInTreeView(m_currentListViewFolderId);

            await ShowFilesInListViewAsync(m_currentListViewFolderId);
        }

        /// <summary>
        /// Draws the breadcrumb path on the main tool strip, replacing the previous one, and
        /// optionally records pathInfo as the history's current item. Each entry becomes a bold
        /// button; entries after the first are preceded by a disabled "&gt;" label with negative
        /// side margins. A path of three folders adds five items: button, &gt;, button, &gt;,
        /// button.
        /// </summary>
        private void RefreshFolderPathOnToolStripAndAddCurrentFolderToHistory(FolderPathInfo pathInfo, bool addToHistory)
        {
            if (addToHistory)
            {
                this.m_navigateHistory.CurrentItem = pathInfo;
            }

            foreach (var item in m_folderPathToolStripItems)
            {
                mainToolStrip.Items.Remove(item);
            }
            m_folderPathToolStripItems.Clear();

            for (int i = 0; i < pathInfo.FolderPath.Count; i++)
            {
                FolderIdAndName folderNameId = pathInfo.FolderPath[i];
                if (i > 0)
                {
                    // Separators are labels, not buttons, so the path rebuild in
                    // folderStripButton_Click skips them by type.
                    ToolStripLabel strpItem = new ToolStripLabel();
                    strpItem.Text = ">";
                    Padding p = strpItem.Margin;
                    p.Left = -3;
                    p.Right = -3;
                    strpItem.Margin = p;
                    strpItem.Enabled = false;

                    this.mainToolStrip.Items.Add(strpItem);

                    //Save it to list so we can remove it later
                    this.m_folderPathToolStripItems.Add(strpItem);
                }

                ToolStripButton folderStripButton = new ToolStripButton(folderNameId.folderName);
                folderStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
                folderStripButton.ForeColor = Color.RoyalBlue;
                folderStripButton.Font = new Font(folderStripButton.Font, FontStyle.Bold);
                folderStripButton.AutoToolTip = false;
                // Tag carries the folder id that folderStripButton_Click navigates to.
                folderStripButton.Tag = folderNameId.folderId;
                folderStripButton.Click += folderStripButton_Click;

                this.mainToolStrip.Items.Add(folderStripButton);

                //Save it to list so we can remove it later
                this.m_folderPathToolStripItems.Add(folderStripButton);
            }
        }

        /// <summary>
        /// Breadcrumb click. Items after the clicked button are removed from the strip from the end
        /// backwards, then the remaining buttons rebuild the path, which is recorded in the history
        /// before the list switches. Clicking the first of five items removes indices 4 down to 1
        /// and leaves a one-entry path; clicking the button for the folder already shown does
        /// nothing.
        /// </summary>
        private async void folderStripButton_Click(object sender, EventArgs e)
        {
            ToolStripButton theStripButton = (ToolStripButton)sender;
            string targetFolderId = (string)theStripButton.Tag;
            if (targetFolderId == m_currentListViewFolderId) // File is already displayed in the listview
            {
                return;
            }

            //Delete the stripped folder names in the later indices
            for (int i = m_folderPathToolStripItems.Count - 1; i >= 0; i--)
            {
                // Walking from the end stops at the clicked button, so it and everything before it
                // stay.
                if (m_folderPathToolStripItems[i] == theStripButton)
                {
                    break;
                }

                //Remove it from the toolStrip
                this.mainToolStrip.Items.Remove(m_folderPathToolStripItems[i]);
                m_folderPathToolStripItems.RemoveAt(i);
            }

            // Construct the new folder path
            List<FolderIdAndName> folderPath = new List<FolderIdAndName>();
            for (int i = 0; i < m_folderPathToolStripItems.Count; i++)
            {
                if (m_folderPathToolStripItems[i] is ToolStripButton)
                {
                    folderPath.Add(new FolderIdAndName()
                    {
                        folderId = m_folderPathToolStripItems[i].Tag.ToString(),
                        folderName = m_folderPathToolStripItems[i].Text
                    });
                }
            }

            // Save the new folder path into navigation history
            FolderPathInfo folderPathInfo = new FolderPathInfo
            {
                FolderIdName = new FolderIdAndName
                {
                    folderId = targetFolderId,
                    folderName = theStripButton.Text
                },
                FolderPath = folderPath
            };
            // Recorded as the history's current item, as for any other navigation.
            this.m_navigateHistory.CurrentItem = folderPathInfo;

            // Navigate to the user-specified folder
            this.m_currentListViewFolderId = targetFolderId;
            RelocateCurrentFolderInTreeView(targetFolderId); // Select this folder in the tree view
            await ShowFilesInListViewAsync(m_currentListViewFolderId);
        }
    }
}
