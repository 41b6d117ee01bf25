/*
 * WPF validation rule that accepts only text that parses as an integer greater than zero and
 * returns a localized message otherwise.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Melmenex.Ide.DeviceManager.Wpf.Rules
{
    using Resources = Melmenex.Ide.DeviceManager.Properties.Resources;

    internal class PositiveIntValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Uses the current culture's integer parsing, not cultureInfo. For example, "abc"
            // fails here, while "0" parses and then fails the next check.
            if (!int.TryParse(value.ToString(), out int curValue))
            {
                return new ValidationResult(false, Resources.InvalidNumber);
            }

            if (curValue <= 0)
            {
                return new ValidationResult(false, Resources.ValuePositiveInteger);
            }

            return ValidationResult.ValidResult;
        }
    }
}
