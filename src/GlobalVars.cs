using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Layout;
using Microsoft.Win32;

namespace GDocsDrive
{
    public static class GlobalVars
    {
        // The program's settings key under HKEY_CURRENT_USER.
        public const string RegistryKeyPath = @"Software\Skyfiles";

        // The vendor site, for the update check and the licence activation.
        public static readonly string VendorUrl = Environment.GetEnvironmentVariable("VENDOR_URL") ?? "https://www.appvendor.example/";

        public static readonly ILog ErrorLogger = CreateErrorLogger();

        /// <summary>
        /// The signed-in account, kept in the registry; null removes it.
        /// </summary>
        public static string UserAccountEmail
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
                {
                    return key == null ? null : key.GetValue("UserAccountEmail") as string;
                }
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
                {
                    if (value == null)
                    {
                        key.DeleteValue("UserAccountEmail", false);
                    }
                    else
                    {
                        key.SetValue("UserAccountEmail", value);
                    }
                }
            }
        }

        // Errors go to error.log in the program's folder under the user's application data.
        private static ILog CreateErrorLogger()
        {
            var layout = new PatternLayout("%date %-5level %message%newline");
            layout.ActivateOptions();
            var appender = new FileAppender
            {
                File = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Skyfiles", "error.log"),
                AppendToFile = true,
                Layout = layout
            };
            appender.ActivateOptions();
            var repository = LogManager.CreateRepository("GDocsDrive");
            log4net.Config.BasicConfigurator.Configure(repository, appender);
            return LogManager.GetLogger("GDocsDrive", "ErrorLogger");
        }
    }

    public static class ErrorLogHelper
    {
        public static void LogErrorMsg(string message, Exception ex)
        {
            GlobalVars.ErrorLogger.Error(message + " Error message: " + (ex == null ? string.Empty : ex.Message), ex);
        }
    }
}
