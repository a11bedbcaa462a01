using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace GDocsDrive
{
    public static class HelperUtilities
    {
        private static readonly Dictionary<string, string> s_convertibleTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".doc", "application/vnd.google-apps.document" },
            { ".docx", "application/vnd.google-apps.document" },
            { ".odt", "application/vnd.google-apps.document" },
            { ".rtf", "application/vnd.google-apps.document" },
            { ".txt", "application/vnd.google-apps.document" },
            { ".html", "application/vnd.google-apps.document" },
            { ".xls", "application/vnd.google-apps.spreadsheet" },
            { ".xlsx", "application/vnd.google-apps.spreadsheet" },
            { ".ods", "application/vnd.google-apps.spreadsheet" },
            { ".csv", "application/vnd.google-apps.spreadsheet" },
            { ".ppt", "application/vnd.google-apps.presentation" },
            { ".pptx", "application/vnd.google-apps.presentation" },
            { ".odp", "application/vnd.google-apps.presentation" },
        };

        // Image indices in the list views' image lists, in the designer's order.
        private static readonly Dictionary<string, int> s_imageIndices = new Dictionary<string, int>
        {
            { "application/vnd.google-apps.folder", 1 },
            { "application/vnd.google-apps.document", 2 },
            { "application/vnd.google-apps.spreadsheet", 3 },
            { "application/vnd.google-apps.presentation", 4 },
            { "application/vnd.google-apps.drawing", 5 },
            { "application/vnd.google-apps.form", 6 },
            { "application/pdf", 7 },
        };

        /// <summary>
        /// Opens a URL or a file with the desktop's default application. On Linux, Mono's shell execute
        /// finds xdg-open but then reports failure without starting it, so there xdg-open is started by name.
        /// </summary>
        public static void OpenWithDefaultApp(string urlOrFile)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + urlOrFile + "\"") { UseShellExecute = false });
            }
            else
            {
                Process.Start(urlOrFile);
            }
        }

        public static int GetImgIndex(string mimeType)
        {
            int index;
            return mimeType != null && s_imageIndices.TryGetValue(mimeType, out index) ? index : 0;
        }

        // Folders and Google-native files have no size, and show an empty Size column.
        public static string GetEasyReadFileSize(long? fileSize)
        {
            if (fileSize == null)
            {
                return string.Empty;
            }

            string[] units = { "KB", "MB", "GB", "TB" };
            if (fileSize.Value < 1024)
            {
                return fileSize.Value.ToString() + " bytes";
            }
            double size = fileSize.Value;
            int unit = -1;
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return size.ToString("0.#") + " " + units[unit];
        }

        public static string GetMimeTypeFromRegistry(string filePath)
        {
            try
            {
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(Path.GetExtension(filePath)))
                {
                    string contentType = key == null ? null : key.GetValue("Content Type") as string;
                    if (!string.IsNullOrEmpty(contentType))
                    {
                        return contentType;
                    }
                }
            }
            catch (Exception)
            {
            }
            return "application/octet-stream";
        }

        // The Google type that Drive converts a document, spreadsheet or presentation to.
        public static string GetMimeTypeWithConversion(string filePath)
        {
            string googleType;
            if (s_convertibleTypes.TryGetValue(Path.GetExtension(filePath), out googleType))
            {
                return googleType;
            }
            return GetMimeTypeFromRegistry(filePath);
        }

        // A Drive title made safe as a local file name.
        public static string GetNormalizedFileName(string title)
        {
            char[] invalid = Path.GetInvalidFileNameChars().Union("\\/:*?\"<>|").ToArray();
            string name = new string((title ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray()).Trim().TrimEnd('.');
            return string.IsNullOrEmpty(name) ? "Untitled" : name;
        }

        public static string GetNormalizedFolderName(string title)
        {
            return GetNormalizedFileName(title);
        }

        // "a.txt" becomes "a (1).txt", then "a (2).txt", until the name is free.
        public static string GetUnconflictFileNameIfNameExist(string filePath)
        {
            string folder = Path.GetDirectoryName(filePath);
            string name = Path.GetFileNameWithoutExtension(filePath);
            string ext = Path.GetExtension(filePath);
            string candidate = filePath;
            for (int i = 1; File.Exists(candidate) || Directory.Exists(candidate); i++)
            {
                candidate = Path.Combine(folder, name + " (" + i + ")" + ext);
            }
            return candidate;
        }

        public static string GetUnconflictFolderNameIfNameExist(string folderPath)
        {
            string candidate = folderPath;
            for (int i = 1; File.Exists(candidate) || Directory.Exists(candidate); i++)
            {
                candidate = folderPath + " (" + i + ")";
            }
            return candidate;
        }

        public static bool GetConvertUploadSetting()
        {
            return ReadSetting("ConvertUploadFiles") as string == "1";
        }

        public static void SetConvertUploadSetting(bool isConvert)
        {
            WriteSetting("ConvertUploadFiles", isConvert ? "1" : "0");
        }

        // Registered only once the vendor site has accepted a licence key (LicenseForm stores it).
        public static bool IsSoftwareRegistered()
        {
            return !string.IsNullOrEmpty(ReadSetting("LicenseKey") as string);
        }

        public static void SetSoftwareRegistered(string licenseKey)
        {
            WriteSetting("LicenseKey", licenseKey);
        }

        private static object ReadSetting(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GlobalVars.RegistryKeyPath))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        private static void WriteSetting(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GlobalVars.RegistryKeyPath))
            {
                key.SetValue(name, value);
            }
        }
    }
}
