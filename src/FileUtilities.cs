using System;
using System.IO;

namespace GDocsDrive
{
    public static class FileUtilities
    {
        // The folder that GDriveAPI keeps the temporary copies of locally opened files in.
        public static void CleanGDocsDriveTmpFolder()
        {
            try
            {
                string tmpFolder = Path.Combine(Path.GetTempPath(), "SkyfilesTmpFolder");
                if (Directory.Exists(tmpFolder))
                {
                    Directory.Delete(tmpFolder, true);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHelper.LogErrorMsg("Cleaning the temporary folder failed.", ex);
            }
        }

        public static int GetFileCountForWholeFolder(string folderPath)
        {
            return Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories).Length;
        }

        public static int GetFileCountForFilesAndFolders(string[] paths)
        {
            int count = 0;
            foreach (string path in paths)
            {
                if (Directory.Exists(path))
                {
                    count += GetFileCountForWholeFolder(path);
                }
                else if (File.Exists(path))
                {
                    count++;
                }
            }
            return count;
        }
    }
}
