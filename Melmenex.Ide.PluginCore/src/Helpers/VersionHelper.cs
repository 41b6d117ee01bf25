using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmenex.Ide.PluginCore.Helpers
{
    public static class VersionHelper
    {
        private static readonly char[] Separators = { '.', '-', '_', '+', '~' };

        /// <summary>
        /// Ascending by VersionComparison, so the highest version comes last.
        /// </summary>
        public static IEnumerable<string> Sort(IEnumerable<string> versions)
        {
            return versions.OrderBy(item => item, Comparer<string>.Create(VersionComparison));
        }

        /// <summary>
        /// Compares part by part ("1.10.0" is above "1.9.2"): digits by value, other parts as text
        /// ignoring case; a missing part counts as 0, and null is below any version.
        /// </summary>
        public static int VersionComparison(string x, string y)
        {
            if (x == null || y == null)
            {
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            }

            string[] xParts = x.Split(Separators);
            string[] yParts = y.Split(Separators);
            for (int i = 0; i < Math.Max(xParts.Length, yParts.Length); i++)
            {
                string xPart = i < xParts.Length ? xParts[i] : "0";
                string yPart = i < yParts.Length ? yParts[i] : "0";
                int result = xPart.All(char.IsDigit) && yPart.All(char.IsDigit)
                    ? CompareNumbers(xPart.TrimStart('0'), yPart.TrimStart('0'))
                    : string.Compare(xPart, yPart, StringComparison.OrdinalIgnoreCase);
                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }

        private static int CompareNumbers(string x, string y)
        {
            // Without leading zeros the longer digit string is the larger number, whatever its size.
            return x.Length != y.Length ? x.Length.CompareTo(y.Length) : string.CompareOrdinal(x, y);
        }
    }
}
