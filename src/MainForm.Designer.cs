namespace GDocsDrive
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logoutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeIconsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallIconsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenseKeyMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripButton searchButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.TreeView driveTreeView;
        private System.Windows.Forms.ListView fileListView;
        private System.Windows.Forms.ImageList treeviewImageList;
        private System.Windows.Forms.ImageList listViewLargeImageList;
        private System.Windows.Forms.ImageList listViewSmallImageList;
        private System.Windows.Forms.ContextMenuStrip treeViewFolderContextMenu;
        private System.Windows.Forms.ToolStripMenuItem newFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem downloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trashToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem shareToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadFilesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadFolderMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel mainStatusBarLabel;
        private System.Windows.Forms.ToolStripButton backToolStripButton;
        private System.Windows.Forms.Timer uploadEdittingFileTimer;
        private System.Windows.Forms.ToolStripTextBox searchTextBox;
        private System.Windows.Forms.ToolStripButton forwardToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newFolderMainMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem googleDocsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem googleSheetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem googleSlidesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem googleFormsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem googleDrawingsToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.mainStatusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logoutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newFolderMainMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.googleDocsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleSheetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleSlidesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleFormsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleDrawingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeIconsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallIconsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseKeyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.backToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.searchButton = new System.Windows.Forms.ToolStripButton();
            this.searchTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.forwardToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.driveTreeView = new System.Windows.Forms.TreeView();
            this.fileListView = new System.Windows.Forms.ListView();
            this.listViewLargeImageList = new System.Windows.Forms.ImageList(this.components);
            this.listViewSmallImageList = new System.Windows.Forms.ImageList(this.components);
            this.treeviewImageList = new System.Windows.Forms.ImageList(this.components);
            this.treeViewFolderContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.uploadFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadEdittingFileTimer = new System.Windows.Forms.Timer(this.components);
            this.statusStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.treeViewFolderContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainStatusBarLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 539);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(921, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip1";
            // 
            // mainStatusBarLabel
            // 
            this.mainStatusBarLabel.Name = "mainStatusBarLabel";
            this.mainStatusBarLabel.Size = new System.Drawing.Size(70, 17);
            this.mainStatusBarLabel.Text = "                     ";
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.newToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(921, 24);
            this.mainMenuStrip.TabIndex = 1;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logoutMenuItem,
            this.exitMenuItem});
            this.fileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("fileToolStripMenuItem.Image")));
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // logoutMenuItem
            // 
            this.logoutMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("logoutMenuItem.Image")));
            this.logoutMenuItem.Name = "logoutMenuItem";
            this.logoutMenuItem.Size = new System.Drawing.Size(198, 22);
            this.logoutMenuItem.Text = "Logout/Switch account";
            this.logoutMenuItem.Click += new System.EventHandler(this.logoutMenuItem_Click);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(198, 22);
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFolderMainMenuItem,
            this.toolStripSeparator1,
            this.googleDocsToolStripMenuItem,
            this.googleSheetsToolStripMenuItem,
            this.googleSlidesToolStripMenuItem,
            this.googleFormsToolStripMenuItem,
            this.googleDrawingsToolStripMenuItem});
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.newToolStripMenuItem.Text = "New";
            // 
            // newFolderMainMenuItem
            // 
            this.newFolderMainMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newFolderMainMenuItem.Image")));
            this.newFolderMainMenuItem.Name = "newFolderMainMenuItem";
            this.newFolderMainMenuItem.Size = new System.Drawing.Size(164, 22);
            this.newFolderMainMenuItem.Text = "New folder...";
            this.newFolderMainMenuItem.Click += new System.EventHandler(this.newFolderMainMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);
            // 
            // googleDocsToolStripMenuItem
            // 
            this.googleDocsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("googleDocsToolStripMenuItem.Image")));
            this.googleDocsToolStripMenuItem.Name = "googleDocsToolStripMenuItem";
            this.googleDocsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.googleDocsToolStripMenuItem.Text = "Google Docs";
            this.googleDocsToolStripMenuItem.Click += new System.EventHandler(this.googleDocsToolStripMenuItem_Click);
            // 
            // googleSheetsToolStripMenuItem
            // 
            this.googleSheetsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("googleSheetsToolStripMenuItem.Image")));
            this.googleSheetsToolStripMenuItem.Name = "googleSheetsToolStripMenuItem";
            this.googleSheetsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.googleSheetsToolStripMenuItem.Text = "Google Sheets";
            this.googleSheetsToolStripMenuItem.Click += new System.EventHandler(this.googleSheetsToolStripMenuItem_Click);
            // 
            // googleSlidesToolStripMenuItem
            // 
            this.googleSlidesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("googleSlidesToolStripMenuItem.Image")));
            this.googleSlidesToolStripMenuItem.Name = "googleSlidesToolStripMenuItem";
            this.googleSlidesToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.googleSlidesToolStripMenuItem.Text = "Google Slides";
            this.googleSlidesToolStripMenuItem.Click += new System.EventHandler(this.googleSlidesToolStripMenuItem_Click);
            // 
            // googleFormsToolStripMenuItem
            // 
            this.googleFormsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("googleFormsToolStripMenuItem.Image")));
            this.googleFormsToolStripMenuItem.Name = "googleFormsToolStripMenuItem";
            this.googleFormsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.googleFormsToolStripMenuItem.Text = "Google Forms";
            this.googleFormsToolStripMenuItem.Click += new System.EventHandler(this.googleFormsToolStripMenuItem_Click);
            // 
            // googleDrawingsToolStripMenuItem
            // 
            this.googleDrawingsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("googleDrawingsToolStripMenuItem.Image")));
            this.googleDrawingsToolStripMenuItem.Name = "googleDrawingsToolStripMenuItem";
            this.googleDrawingsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.googleDrawingsToolStripMenuItem.Text = "Google Drawings";
            this.googleDrawingsToolStripMenuItem.Click += new System.EventHandler(this.googleDrawingsToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.largeIconsMenuItem,
            this.smallIconsMenuItem,
            this.listMenuItem,
            this.detailsMenuItem});
            this.viewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("viewToolStripMenuItem.Image")));
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // largeIconsMenuItem
            // 
            this.largeIconsMenuItem.Name = "largeIconsMenuItem";
            this.largeIconsMenuItem.Size = new System.Drawing.Size(134, 22);
            this.largeIconsMenuItem.Text = "Large Icons";
            this.largeIconsMenuItem.Click += new System.EventHandler(this.largeIconsToolStripMenuItem_Click);
            // 
            // smallIconsMenuItem
            // 
            this.smallIconsMenuItem.Name = "smallIconsMenuItem";
            this.smallIconsMenuItem.Size = new System.Drawing.Size(134, 22);
            this.smallIconsMenuItem.Text = "Small Icons";
            this.smallIconsMenuItem.Click += new System.EventHandler(this.smallIconsToolStripMenuItem_Click);
            // 
            // listMenuItem
            // 
            this.listMenuItem.Name = "listMenuItem";
            this.listMenuItem.Size = new System.Drawing.Size(134, 22);
            this.listMenuItem.Text = "List";
            this.listMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // detailsMenuItem
            // 
            this.detailsMenuItem.Name = "detailsMenuItem";
            this.detailsMenuItem.Size = new System.Drawing.Size(134, 22);
            this.detailsMenuItem.Text = "Details";
            this.detailsMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsMenuItem});
            this.settingsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("settingsToolStripMenuItem.Image")));
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(77, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("settingsMenuItem.Image")));
            this.settingsMenuItem.Name = "settingsMenuItem";
            this.settingsMenuItem.Size = new System.Drawing.Size(125, 22);
            this.settingsMenuItem.Text = "Settings...";
            this.settingsMenuItem.Click += new System.EventHandler(this.settingsMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentMenuItem,
            this.checkForUpdateMenuItem,
            this.licenseKeyMenuItem,
            this.toolStripSeparator2,
            this.aboutMenuItem});
            this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem.Image")));
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.DropDownOpened += new System.EventHandler(this.helpToolStripMenuItem_DropDownOpened);
            // 
            // helpContentMenuItem
            // 
            this.helpContentMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpContentMenuItem.Image")));
            this.helpContentMenuItem.Name = "helpContentMenuItem";
            this.helpContentMenuItem.Size = new System.Drawing.Size(171, 22);
            this.helpContentMenuItem.Text = "Help Content";
            this.helpContentMenuItem.Click += new System.EventHandler(this.helpContentMenuItem_Click);
            // 
            // checkForUpdateMenuItem
            // 
            this.checkForUpdateMenuItem.Name = "checkForUpdateMenuItem";
            this.checkForUpdateMenuItem.Size = new System.Drawing.Size(171, 22);
            this.checkForUpdateMenuItem.Text = "Check for Updates";
            this.checkForUpdateMenuItem.Click += new System.EventHandler(this.checkForUpdateMenuItem_Click);
            // 
            // licenseKeyMenuItem
            // 
            this.licenseKeyMenuItem.Name = "licenseKeyMenuItem";
            this.licenseKeyMenuItem.Size = new System.Drawing.Size(171, 22);
            this.licenseKeyMenuItem.Text = "License Key";
            this.licenseKeyMenuItem.Click += new System.EventHandler(this.licenseKeyMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(168, 6);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutMenuItem.Image")));
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(171, 22);
            this.aboutMenuItem.Text = "About Caltavan";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backToolStripButton,
            this.searchButton,
            this.searchTextBox,
            this.forwardToolStripButton,
            this.toolStripSeparator3});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 24);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(921, 39);
            this.mainToolStrip.TabIndex = 2;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // backToolStripButton
            // 
            this.backToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.backToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("backToolStripButton.Image")));
            this.backToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.backToolStripButton.Name = "backToolStripButton";
            this.backToolStripButton.Size = new System.Drawing.Size(23, 36);
            this.backToolStripButton.Text = "Back";
            this.backToolStripButton.ToolTipText = "Go back ";
            // 
            // searchButton
            // 
            this.searchButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.searchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.searchButton.Image = ((System.Drawing.Image)(resources.GetObject("searchButton.Image")));
            this.searchButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.searchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(36, 36);
            this.searchButton.Text = "Search";
            this.searchButton.ToolTipText = "Search";
            this.searchButton.Click += new System.EventHandler(this.searchToolStripButton_Click);
            // 
            // searchTextBox
            // 
            this.searchTextBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.searchTextBox.BackColor = System.Drawing.Color.AliceBlue;
            this.searchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.searchTextBox.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchTextBox.Margin = new System.Windows.Forms.Padding(10, 0, 1, 0);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(200, 39);
            this.searchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchTextBox_KeyDown);
            // 
            // forwardToolStripButton
            // 
            this.forwardToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.forwardToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("forwardToolStripButton.Image")));
            this.forwardToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.forwardToolStripButton.Name = "forwardToolStripButton";
            this.forwardToolStripButton.Size = new System.Drawing.Size(23, 36);
            this.forwardToolStripButton.Text = "Forward";
            this.forwardToolStripButton.ToolTipText = "Go forward";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainer.Location = new System.Drawing.Point(0, 63);
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.driveTreeView);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.fileListView);
            this.mainSplitContainer.Size = new System.Drawing.Size(921, 476);
            this.mainSplitContainer.SplitterDistance = 243;
            this.mainSplitContainer.SplitterWidth = 1;
            this.mainSplitContainer.TabIndex = 3;
            // 
            // driveTreeView
            // 
            this.driveTreeView.AllowDrop = true;
            this.driveTreeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.driveTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.driveTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.driveTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.driveTreeView.FullRowSelect = true;
            this.driveTreeView.HideSelection = false;
            this.driveTreeView.Location = new System.Drawing.Point(0, 0);
            this.driveTreeView.Name = "driveTreeView";
            this.driveTreeView.Size = new System.Drawing.Size(243, 476);
            this.driveTreeView.TabIndex = 0;
            this.driveTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.driveTreeView_AfterExpand);
            this.driveTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.driveTreeView_NodeMouseClick);
            this.driveTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.driveTreeView_DragDrop);
            this.driveTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.driveTreeView_DragEnter);
            this.driveTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.driveTreeView_DragOver);
            this.driveTreeView.DragLeave += new System.EventHandler(this.driveTreeView_DragLeave);
            this.driveTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.driveTreeView_MouseUp);
            // 
            // fileListView
            // 
            this.fileListView.AllowDrop = true;
            this.fileListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileListView.FullRowSelect = true;
            this.fileListView.HideSelection = false;
            this.fileListView.LargeImageList = this.listViewLargeImageList;
            this.fileListView.Location = new System.Drawing.Point(0, 0);
            this.fileListView.Name = "fileListView";
            this.fileListView.Size = new System.Drawing.Size(677, 476);
            this.fileListView.SmallImageList = this.listViewSmallImageList;
            this.fileListView.TabIndex = 0;
            this.fileListView.UseCompatibleStateImageBehavior = false;
            this.fileListView.View = System.Windows.Forms.View.Details;
            this.fileListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.fileListView_ColumnClick);
            this.fileListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.fileListView_ItemDrag);
            this.fileListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.fileListView_DragDrop);
            this.fileListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.fileListView_DragEnter);
            this.fileListView.DragOver += new System.Windows.Forms.DragEventHandler(this.fileListView_DragOver);
            this.fileListView.DragLeave += new System.EventHandler(this.fileListView_DragLeave);
            this.fileListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fileListView_KeyDown);
            this.fileListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseDoubleClick);
            this.fileListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fileListView_MouseUp);
            // 
            // listViewLargeImageList
            // 
            this.listViewLargeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("listViewLargeImageList.ImageStream")));
            this.listViewLargeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.listViewLargeImageList.Images.SetKeyName(0, "generic_file_x32.png");
            this.listViewLargeImageList.Images.SetKeyName(1, "folder_x32.png");
            this.listViewLargeImageList.Images.SetKeyName(2, "document_x32.png");
            this.listViewLargeImageList.Images.SetKeyName(3, "spreadsheet_x32.png");
            this.listViewLargeImageList.Images.SetKeyName(4, "presentation_x32.png");
            this.listViewLargeImageList.Images.SetKeyName(5, "drawing_x32.png");
            this.listViewLargeImageList.Images.SetKeyName(6, "form_x32.png");
            this.listViewLargeImageList.Images.SetKeyName(7, "pdf_x32.png");
            // 
            // listViewSmallImageList
            // 
            this.listViewSmallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("listViewSmallImageList.ImageStream")));
            this.listViewSmallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.listViewSmallImageList.Images.SetKeyName(0, "generic_file_x16.png");
            this.listViewSmallImageList.Images.SetKeyName(1, "folder_x16.png");
            this.listViewSmallImageList.Images.SetKeyName(2, "document_x16.png");
            this.listViewSmallImageList.Images.SetKeyName(3, "spreadsheet_x16.png");
            this.listViewSmallImageList.Images.SetKeyName(4, "presentation_x16.png");
            this.listViewSmallImageList.Images.SetKeyName(5, "drawing_x16.png");
            this.listViewSmallImageList.Images.SetKeyName(6, "form_x16.png");
            this.listViewSmallImageList.Images.SetKeyName(7, "pdf_x16.png");
            // 
            // treeviewImageList
            // 
            this.treeviewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeviewImageList.ImageStream")));
            this.treeviewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeviewImageList.Images.SetKeyName(0, "latest100_x16.png");
            this.treeviewImageList.Images.SetKeyName(1, "share_16.png");
            this.treeviewImageList.Images.SetKeyName(2, "starred_16.png");
            this.treeviewImageList.Images.SetKeyName(3, "trash_16.png");
            this.treeviewImageList.Images.SetKeyName(4, "document_x16.png");
            this.treeviewImageList.Images.SetKeyName(5, "spreadsheet_x16.png");
            this.treeviewImageList.Images.SetKeyName(6, "presentation_x16.png");
            this.treeviewImageList.Images.SetKeyName(7, "drive_x16.png");
            this.treeviewImageList.Images.SetKeyName(8, "folder_16.png");
            this.treeviewImageList.Images.SetKeyName(9, "loading_16.png");
            // 
            // treeViewFolderContextMenu
            // 
            this.treeViewFolderContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFolderToolStripMenuItem,
            this.toolStripSeparator4,
            this.renameToolStripMenuItem,
            this.trashToolStripMenuItem,
            this.shareToolStripMenuItem,
            this.toolStripSeparator5,
            this.uploadFilesMenuItem,
            this.uploadFolderMenuItem,
            this.downloadToolStripMenuItem,
            this.toolStripSeparator6,
            this.refreshToolStripMenuItem});
            this.treeViewFolderContextMenu.Name = "treeViewContextMenu";
            this.treeViewFolderContextMenu.Size = new System.Drawing.Size(156, 198);
            // 
            // newFolderToolStripMenuItem
            // 
            this.newFolderToolStripMenuItem.Image = global::GDocsDrive.Properties.Resources.folder_16;
            this.newFolderToolStripMenuItem.Name = "newFolderToolStripMenuItem";
            this.newFolderToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.newFolderToolStripMenuItem.Text = "New folder...";
            this.newFolderToolStripMenuItem.Click += new System.EventHandler(this.newFolderTreeViewMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(152, 6);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.renameToolStripMenuItem.Text = "Rename...";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameTreeviewContextMenuItem_Click);
            // 
            // trashToolStripMenuItem
            // 
            this.trashToolStripMenuItem.Image = global::GDocsDrive.Properties.Resources.trash_16;
            this.trashToolStripMenuItem.Name = "trashToolStripMenuItem";
            this.trashToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.trashToolStripMenuItem.Text = "Move to trash";
            this.trashToolStripMenuItem.Click += new System.EventHandler(this.trashTreeviewContectMenuItem_Click);
            // 
            // shareToolStripMenuItem
            // 
            this.shareToolStripMenuItem.Name = "shareToolStripMenuItem";
            this.shareToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.shareToolStripMenuItem.Text = "Share...";
            this.shareToolStripMenuItem.Click += new System.EventHandler(this.shareTreeviewMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(152, 6);
            // 
            // uploadFilesMenuItem
            // 
            this.uploadFilesMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("uploadFilesMenuItem.Image")));
            this.uploadFilesMenuItem.Name = "uploadFilesMenuItem";
            this.uploadFilesMenuItem.Size = new System.Drawing.Size(155, 22);
            this.uploadFilesMenuItem.Text = "Upload files...";
            this.uploadFilesMenuItem.Click += new System.EventHandler(this.uploadFilesMenuItem_Click);
            // 
            // uploadFolderMenuItem
            // 
            this.uploadFolderMenuItem.Name = "uploadFolderMenuItem";
            this.uploadFolderMenuItem.Size = new System.Drawing.Size(155, 22);
            this.uploadFolderMenuItem.Text = "Upload folder...";
            this.uploadFolderMenuItem.Click += new System.EventHandler(this.uploadFolderItem_Click);
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.downloadToolStripMenuItem.Text = "Download";
            this.downloadToolStripMenuItem.Click += new System.EventHandler(this.treeViewDownloadToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(152, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::GDocsDrive.Properties.Resources.loading_16;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.refreshToolStripMenuItem.Text = "Refresh ";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.treeViewRefresh_Click);
            // 
            // uploadEdittingFileTimer
            // 
            this.uploadEdittingFileTimer.Interval = 3000;
            this.uploadEdittingFileTimer.Tick += new System.EventHandler(this.uploadEdittingFileTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(921, 561);
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Caltavan";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.treeViewFolderContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
