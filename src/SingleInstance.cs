using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GDocsDrive
{
    /// <summary>
    /// Keeps one running instance: a second start finds the first instance's mutex, asks its window to
    /// come to the front with the registered message WM_SHOWFIRSTINSTANCE, and ends.
    /// </summary>
    public static class SingleInstance
    {
        private const string InstanceName = "GDocsDrive-{6F1C4E2A-0B7D-4E8F-9A35-2C7B1D8E4F60}";

        public static readonly int WM_SHOWFIRSTINSTANCE = WinApiInterop.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|" + InstanceName);

        private static Mutex s_mutex;

        public static bool Start()
        {
            bool onlyInstance;
            s_mutex = new Mutex(true, "Local\\" + InstanceName, out onlyInstance);
            return onlyInstance;
        }

        public static void ShowFirstInstance()
        {
            WinApiInterop.PostMessage((IntPtr)WinApiInterop.HWND_BROADCAST, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
        }

        public static void Stop()
        {
            s_mutex.ReleaseMutex();
        }
    }

    /// <summary>
    /// Calls into user32.dll. Where it or the entry point does not exist (Mono on Linux) the calls do
    /// nothing, and the message id is -1, which no window message has.
    /// </summary>
    public static class WinApiInterop
    {
        public const int HWND_BROADCAST = 0xffff;
        private const int SW_SHOWNORMAL = 1;

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Unicode)]
        private static extern int NativeRegisterWindowMessage(string message);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool NativePostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public static int RegisterWindowMessage(string message)
        {
            try
            {
                return NativeRegisterWindowMessage(message);
            }
            catch (TypeLoadException)
            {
                return -1;
            }
        }

        public static void PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            try
            {
                NativePostMessage(hwnd, msg, wparam, lparam);
            }
            catch (TypeLoadException)
            {
            }
        }

        public static void ShowToFront(IntPtr window)
        {
            try
            {
                ShowWindow(window, SW_SHOWNORMAL);
                SetForegroundWindow(window);
            }
            catch (TypeLoadException)
            {
            }
        }
    }
}
