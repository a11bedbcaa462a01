using System;
using System.Windows.Forms;

namespace GDocsDrive
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // A second start brings the running window to the front instead of opening another.
            if (!SingleInstance.Start())
            {
                SingleInstance.ShowFirstInstance();
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            SingleInstance.Stop();
        }
    }
}
