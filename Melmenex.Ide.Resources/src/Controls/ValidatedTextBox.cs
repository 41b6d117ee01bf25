/*
 * Re-runs a caller-supplied rule each time the text or the rule changes, and exposes the outcome
 * as read-only properties that a style can react to.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// Text box that checks its text on each change with ValidationRuleFunc (text, DataContext)
    /// → error message, or null when valid. HasError and ErrorMessage hold the result.
    /// </summary>
    public class ValidatedTextBox : TextBox
    {
        /// <summary>
        /// Changing the rule re-checks the current text at once.
        /// </summary>
        public static readonly DependencyProperty ValidationRuleFuncProperty = DependencyProperty.Register(
            nameof(ValidationRuleFunc), typeof(Func<string, object, string>), typeof(ValidatedTextBox),
            new PropertyMetadata(null, (d, e) => ((ValidatedTextBox)d).Validate()));

        /// <summary>
        /// The keys stay private so that only Validate sets the error state.
        /// </summary>
        private static readonly DependencyPropertyKey ErrorMessagePropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(ErrorMessage), typeof(string), typeof(ValidatedTextBox), new PropertyMetadata(null));

        public static readonly DependencyProperty ErrorMessageProperty = ErrorMessagePropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey HasErrorPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(HasError), typeof(bool), typeof(ValidatedTextBox), new PropertyMetadata(false));

        public static readonly DependencyProperty HasErrorProperty = HasErrorPropertyKey.DependencyProperty;

        static ValidatedTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ValidatedTextBox),
                new FrameworkPropertyMetadata(typeof(ValidatedTextBox)));
        }

        public Func<string, object, string> ValidationRuleFunc
        {
            get => (Func<string, object, string>)GetValue(ValidationRuleFuncProperty);
            set => SetValue(ValidationRuleFuncProperty, value);
        }

        public string ErrorMessage => (string)GetValue(ErrorMessageProperty);

        public bool HasError => (bool)GetValue(HasErrorProperty);

        /// <summary>
        /// Base first, so Text already holds the new value when it is checked.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            Validate();
        }

        private void Validate()
        {
            // With no rule, the error is null and the box counts as valid. A change of DataContext
            // alone does not re-run the rule.
            string error = ValidationRuleFunc?.Invoke(Text, DataContext);
            SetValue(ErrorMessagePropertyKey, error);
            // A null or empty message both count as valid; for example, returning "Too long" sets
            // HasError true.
            SetValue(HasErrorPropertyKey, !string.IsNullOrEmpty(error));
        }
    }
}
