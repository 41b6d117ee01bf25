// Stands in for the package repository server: serves a folder of packages until stopped.
// Usage: PackageRepository --folder DIR [--port 8082] [--user NAME --password WORD]
// (user and password default to PACKAGE_REPOSITORY_USER and PACKAGE_REPOSITORY_PASSWORD).
using System;
using System.Threading;

namespace PackageRepository
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string folder = null, user = Environment.GetEnvironmentVariable(RepositoryServer.UserVariable),
                password = Environment.GetEnvironmentVariable(RepositoryServer.PasswordVariable);
            int port = 8082;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--folder": folder = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--user": user = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (folder == null || user == null || password == null)
            {
                Console.Error.WriteLine("usage: PackageRepository --folder DIR [--port 8082] [--user NAME --password WORD]");
                return 2;
            }
            using var server = new RepositoryServer(folder, user, password);
            server.Start(port);
            Console.WriteLine($"PackageRepository: {RepositoryServer.UrlVariable}={server.Url}, packages in {folder}");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            return 0;
        }
    }
}
