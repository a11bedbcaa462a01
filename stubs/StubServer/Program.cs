// Stand-in for Google's Drive v2 server, Google sign-in and the vendor site (see DriveServer).
// Usage: StubServer.exe [--port N] [--seed DIR] [--shared DIR] [--account EMAIL] [--latest-version V]
using System;
using System.Threading;

namespace StubServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 0;
            string seed = null, shared = null, account = "user@example.com", latestVersion = "1.0.0.0";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--seed": seed = args[i + 1]; break;
                    case "--shared": shared = args[i + 1]; break;
                    case "--account": account = args[i + 1]; break;
                    case "--latest-version": latestVersion = args[i + 1]; break;
                    default: throw new ArgumentException("Unknown option: " + args[i]);
                }
            }

            var server = new DriveServer(account, latestVersion);
            if (seed != null)
            {
                server.Store.Seed(seed, "root", account, false);
            }
            if (shared != null)
            {
                server.Store.Seed(shared, null, "owner@example.org", true);
            }
            server.Start(port);
            Console.WriteLine("Listening on " + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
