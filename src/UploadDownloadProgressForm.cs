using System;
using System.Threading;
using System.Windows.Forms;

namespace GDocsDrive
{
    /// <summary>
    /// Shows an upload (mode 0) or a download (mode 1): the file now moving, "n of N" when the total
    /// is known, its progress, and a Cancel button that cancels m_cancelTokenSource.
    /// </summary>
    public partial class UploadDownloadProgressForm : Form
    {
        // The UI thread's context, through which GDriveAPI posts progress from other threads.
        public static SynchronizationContext SynContext;

        // The total number of files, or 0 when it cannot be known before the transfer.
        public int m_transferringFileCount = 0;

        public CancellationTokenSource m_cancelTokenSource = new CancellationTokenSource();

        private readonly string m_verb;
        private int m_currentFileNo = 0;
        private long m_currentFileSize = 0;
        private bool m_finished = false;

        public UploadDownloadProgressForm(int uploadOrDownload)
        {
            InitializeComponent();
            SynContext = SynchronizationContext.Current;
            m_verb = uploadOrDownload == 0 ? "Upload" : "Download";
            this.Text = m_verb + "ing";
        }

        public void UpdateFileDisplayInfo(string fileName)
        {
            m_currentFileNo++;
            m_currentFileSize = 0;
            fileNameLabel.Text = m_verb + "ing '" + fileName + "'...";
            fileSizeLabel.Text = string.Empty;
            fileCountLabel.Text = m_transferringFileCount > 0 ? m_currentFileNo + " of " + m_transferringFileCount : string.Empty;
            transferProgressBar.Value = 0;
        }

        public void ShowFileSize(long fileSize)
        {
            m_currentFileSize = fileSize;
            fileSizeLabel.Text = HelperUtilities.GetEasyReadFileSize(fileSize);
        }

        // Receives the bytes sent or received so far for the current file.
        public void UpdateProgressBar(object bytesTransferred)
        {
            long bytes = Convert.ToInt64(bytesTransferred);
            if (m_currentFileSize > 0)
            {
                SetValueOfProgressBar((int)Math.Min(100, bytes * 100 / m_currentFileSize));
            }
            else
            {
                fileSizeLabel.Text = HelperUtilities.GetEasyReadFileSize(bytes);
            }
        }

        public void SetValueOfProgressBar(int value)
        {
            if (!this.IsDisposed)
            {
                transferProgressBar.Value = Math.Max(0, Math.Min(100, value));
            }
        }

        public void UploadOrDownloadFinished(int errorCount)
        {
            if (this.IsDisposed)
            {
                return;
            }

            m_finished = true;
            fileNameLabel.Text = errorCount == 0 ? m_verb + " finished." : m_verb + " finished. " + errorCount + " file(s) failed.";
            transferProgressBar.Value = 100;
            cancelButton.Text = "Close";
            cancelButton.Enabled = true;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (m_finished)
            {
                this.Close();
                return;
            }

            m_cancelTokenSource.Cancel();
            fileNameLabel.Text = "Cancelling...";
            cancelButton.Enabled = false;
        }

        // Closing the window during a transfer cancels the rest of it.
        private void UploadDownloadProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_cancelTokenSource.Cancel();
        }
    }
}
