using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GDocsDrive;
using StubServer;
using Xunit;

namespace GDocsDrive.Tests
{
    /// <summary>
    /// One StubServer for the run, seeded with a small tree, and one UI thread with a message loop on
    /// which the forms are created and driven, as Program.Main runs them.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public static readonly string WorkDir = Path.Combine(Path.GetTempPath(), "gdocsdrive-tests-" + Guid.NewGuid().ToString("N"));
        public readonly DriveServer Server;
        public readonly string BrowserLog = Path.Combine(WorkDir, "opened.log");
        private readonly Form m_host;

        public AppFixture()
        {
            string seed = Path.Combine(WorkDir, "seed");
            Directory.CreateDirectory(Path.Combine(seed, "Projects", "Alpha"));
            Directory.CreateDirectory(Path.Combine(seed, "Many"));
            File.WriteAllText(Path.Combine(seed, "Projects", "plan.txt"), "the project plan");
            File.WriteAllText(Path.Combine(seed, "Projects", "Alpha", "deep.txt"), "deep file");
            File.WriteAllText(Path.Combine(seed, "readme.txt"), "hello");
            for (int i = 0; i < 150; i++)
            {
                File.WriteAllText(Path.Combine(seed, "Many", "item" + i.ToString("D3") + ".txt"), "item " + i);
            }
            string shared = Path.Combine(WorkDir, "shared");
            Directory.CreateDirectory(shared);
            File.WriteAllText(Path.Combine(shared, "theirs.txt"), "owned by someone else");

            Server = new DriveServer("tester@example.com", "1.0.0.0");
            Server.Store.Seed(seed, "root", Server.Store.Account, false);
            Server.Store.Seed(shared, null, "owner@example.org", true);
            Server.Start(0);

            // Read once by the program's static fields, so set before any of its types is touched.
            Environment.SetEnvironmentVariable("DRIVE_API_URL", Server.DriveApiUrl);
            Environment.SetEnvironmentVariable("VENDOR_URL", Server.VendorUrl);
            Environment.SetEnvironmentVariable("BROWSER_LOG", BrowserLog);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "bin", "xdg-open")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            string stubsBin = Path.Combine(root, "stubs", "bin");
            Environment.SetEnvironmentVariable("PATH", stubsBin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));

            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                Form host = new Form { ShowInTaskbar = false, Opacity = 0 };
                host.Load += (s, e) => ready.Set();
                Application.Run(host);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            m_host = Application.OpenForms.Cast<Form>().First();
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)m_host.Invoke(func);
        }

        public void Ui(Action action)
        {
            m_host.Invoke(action);
        }

        // For actions that open a modal dialog: Invoke would wait until it closes.
        public void UiLater(Action action)
        {
            m_host.BeginInvoke(action);
        }

        public void WaitFor(Func<bool> condition, int seconds = 20, string what = "a condition")
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < end, "Timed out waiting for " + what + ".");
                Thread.Sleep(50);
            }
        }

        public TForm WaitForForm<TForm>() where TForm : Form
        {
            TForm form = null;
            WaitFor(() => (form = Application.OpenForms.OfType<TForm>().LastOrDefault()) != null && form.Visible);
            return form;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>Reaches the forms' private members by name, as their handlers are wired privately.</summary>
    public static class Private
    {
        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = null;
            for (; field == null && type != null; type = type.BaseType)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            }
            return (T)field.GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }
    }
}
