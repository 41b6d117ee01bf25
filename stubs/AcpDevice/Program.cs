// Stands in for the controller device(s): runs the loopback device server until stopped.
// Usage: AcpDevice [--port 16100] [--settings devices.json] [--files DIR] [--device IP]...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace AcpDevice
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 16100;
            string settings = Path.Combine(AppContext.BaseDirectory, "devices.json");
            string files = Path.Combine(Path.GetTempPath(), "AcpDevice");
            var extra = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--settings": settings = args[i + 1]; break;
                    case "--files": files = args[i + 1]; break;
                    case "--device": extra.Add(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            using var server = AcpDeviceServer.FromSettings(settings, files, extra.ToArray());
            server.Start(port);
            Console.WriteLine($"AcpDevice listening on 127.0.0.1:{server.Port}, devices {string.Join(", ", server.Devices.Select(d => d.Settings.Ip))}, files in {files}");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            return 0;
        }
    }
}
