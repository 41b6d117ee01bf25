/*
 * Binding validation rule that accepts text parsing as an int greater than zero; for example "12"
 * passes, "0" or "-3" gets the positive-integer message, and "abc" gets the invalid-number
 * message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Rules
{
    internal class PositiveIntValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!int.TryParse(value.ToString(), out var number))
            {
                return new ValidationResult(false, Properties.Resources.InvalidNumber);
            }

            if (number <= 0)
            {
                return new ValidationResult(false, Properties.Resources.ValuePositiveInteger);
            }

            return ValidationResult.ValidResult;
        }
    }
}
