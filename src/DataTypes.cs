using System;
using System.Collections.Generic;

namespace GDocsDrive
{
    public class FolderIdAndName
    {
        public string folderId { get; set; }
        public string folderName { get; set; }
    }

    /// <summary>
    /// One navigation entry: the folder shown in the list and the breadcrumb path that leads to it.
    /// </summary>
    public class FolderPathInfo
    {
        public FolderIdAndName FolderIdName { get; set; }
        public List<FolderIdAndName> FolderPath { get; set; }
    }

    /// <summary>
    /// A temporary local copy of a Drive file opened locally, watched for saves to send back.
    /// </summary>
    public class FileInEdit
    {
        public string FileLocalPath { get; set; }
        public string FileId { get; set; }
        public string MimeType { get; set; }
        public string ETag { get; set; }
        public DateTime LastWriteTime { get; set; }
    }

    // Copied or cut list items; they travel through the clipboard, so they are serializable.
    [Serializable]
    public class DataForClipboard
    {
        public bool isCopy;
        public string originalParentFolderId;
        public List<FileItemForCopy> fileList;
    }

    [Serializable]
    public class FileItemForCopy
    {
        public string fileId;
        public string fileName;
        public bool isFolder;
    }
}
