using System;
using System.Collections;
using System.Windows.Forms;
using File = Google.Apis.Drive.v2.Data.File;

namespace GDocsDrive
{
    /// <summary>
    /// Sorts the file list by one column: Name and Owner as text, Size by bytes and Last modified by
    /// date, both read from the Drive File in each row's Tag.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder order { get; set; }

        public ListViewColumnSorter()
        {
            SortColumn = 0;
            order = SortOrder.None;
        }

        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            File fileX = itemX.Tag as File;
            File fileY = itemY.Tag as File;

            int result;
            if (SortColumn == 1 && fileX != null && fileY != null)
            {
                result = Nullable.Compare(fileX.FileSize, fileY.FileSize);
            }
            else if (SortColumn == 3 && fileX != null && fileY != null)
            {
                result = Nullable.Compare(fileX.ModifiedDate, fileY.ModifiedDate);
            }
            else
            {
                result = string.Compare(itemX.SubItems[SortColumn].Text, itemY.SubItems[SortColumn].Text, StringComparison.CurrentCultureIgnoreCase);
            }

            if (order == SortOrder.Descending)
            {
                return -result;
            }
            return order == SortOrder.Ascending ? result : 0;
        }
    }
}
