// Part of the stand-ins for the package repository and the device's plugin service (linked into
// stubs/AcpDevice): reads a .deb's control fields with dpkg-deb; nothing is installed.
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace PackageRepository
{
    internal static class DebControl
    {
        /// <summary>A .deb's control fields as (name, value); none when dpkg-deb is missing.</summary>
        public static IEnumerable<(string Name, string Value)> Read(string file)
        {
            string output = string.Empty;
            try
            {
                using var dpkg = Process.Start(new ProcessStartInfo("dpkg-deb", new[] { "-f", file }) { RedirectStandardOutput = true, RedirectStandardError = true });
                output = dpkg.StandardOutput.ReadToEnd();
                dpkg.WaitForExit();
            }
            catch (Win32Exception)
            {
            }
            // Continuation lines (a long Description) start with a space and are left out.
            return output.Split('\n').Where(l => l.Contains(':') && !l.StartsWith(' '))
                .Select(l => (l.Substring(0, l.IndexOf(':')), l.Substring(l.IndexOf(':') + 1).Trim()));
        }
    }
}
