/*
 * Validation function for a text editor. Blank input is accepted; otherwise the trimmed text must
 * be a dotted IPv4 address with four octets from 0 to 255. It returns the localized error text, or
 * null when valid.
 */
using System.Text.RegularExpressions;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Rules
{
    using Resources = Melmenex.Ide.DeviceManager.MainFrame.Properties.Resources;

    internal static class IpValidationRule
    {
        public static readonly System.Func<string, object, string> DataTypeEditorNameValidationRuleFunc = (value, context) =>
        {
            var str = value?.ToString()?.Trim();

            if (string.IsNullOrWhiteSpace(str))
            {
                return null;
            }

            if (!Regex.IsMatch(str, @"^(25[0-5]|2[0-4][0-9]|[0-1]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[0-1]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[0-1]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[0-1]?[0-9][0-9]?)$"))
            {
                return Resources.InvalidIpAddress;
            }

            return null;
        };
    }
}
