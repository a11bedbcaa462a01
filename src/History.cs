using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GDocsDrive
{
    public class HistoryEventArgs<T> : EventArgs
    {
        public T Item { get; private set; }

        public HistoryEventArgs(T item)
        {
            this.Item = item;
        }
    }

    /// <summary>
    /// Navigation history behind a back and a forward button. Setting CurrentItem records a new entry
    /// and drops the forward entries; the buttons step through the entries and raise GotoItem with the
    /// entry they reach. At most 'capacity' entries are kept behind the current one, and each button is
    /// enabled only when there is an entry in its direction.
    /// </summary>
    public class History<T>
    {
        private readonly ToolStripButton m_backButton;
        private readonly ToolStripButton m_forwardButton;
        private readonly int m_capacity;
        private readonly List<T> m_backItems = new List<T>();
        private readonly Stack<T> m_forwardItems = new Stack<T>();
        private T m_currentItem;
        private bool m_hasCurrentItem = false;

        public event EventHandler<HistoryEventArgs<T>> GotoItem;

        // When false, setting the entry that is already current records nothing.
        public bool AllowDuplicates { get; set; }

        public History(ToolStripButton backButton, ToolStripButton forwardButton, int capacity)
        {
            this.m_backButton = backButton;
            this.m_forwardButton = forwardButton;
            this.m_capacity = capacity;
            this.m_backButton.Click += new EventHandler(backButton_Click);
            this.m_forwardButton.Click += new EventHandler(forwardButton_Click);
            UpdateButtons();
        }

        public T CurrentItem
        {
            get { return m_currentItem; }
            set
            {
                if (!AllowDuplicates && m_hasCurrentItem && EqualityComparer<T>.Default.Equals(m_currentItem, value))
                {
                    return;
                }

                if (m_hasCurrentItem)
                {
                    m_backItems.Add(m_currentItem);
                    if (m_backItems.Count > m_capacity)
                    {
                        m_backItems.RemoveAt(0);
                    }
                }
                m_forwardItems.Clear();
                m_currentItem = value;
                m_hasCurrentItem = true;
                UpdateButtons();
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            if (m_backItems.Count == 0)
            {
                return;
            }

            m_forwardItems.Push(m_currentItem);
            m_currentItem = m_backItems[m_backItems.Count - 1];
            m_backItems.RemoveAt(m_backItems.Count - 1);
            UpdateButtons();
            OnGotoItem();
        }

        private void forwardButton_Click(object sender, EventArgs e)
        {
            if (m_forwardItems.Count == 0)
            {
                return;
            }

            m_backItems.Add(m_currentItem);
            m_currentItem = m_forwardItems.Pop();
            UpdateButtons();
            OnGotoItem();
        }

        private void OnGotoItem()
        {
            if (GotoItem != null)
            {
                GotoItem(this, new HistoryEventArgs<T>(m_currentItem));
            }
        }

        private void UpdateButtons()
        {
            m_backButton.Enabled = m_backItems.Count > 0;
            m_forwardButton.Enabled = m_forwardItems.Count > 0;
        }
    }
}
