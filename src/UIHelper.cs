using System.Windows.Forms;

namespace GDocsDrive
{
    public static class UIHelper
    {
        // Folder nodes are keyed by their Drive id, so a search by key over the whole tree finds them.
        public static TreeNode GetTreeNodeByFolderId(TreeView treeView, string folderId)
        {
            if (string.IsNullOrEmpty(folderId))
            {
                return null;
            }

            TreeNode[] found = treeView.Nodes.Find(folderId, true);
            return found.Length > 0 ? found[0] : null;
        }
    }
}
