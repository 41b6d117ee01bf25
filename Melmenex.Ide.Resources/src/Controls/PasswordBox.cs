/*
 * Keeps a bindable Password in step with the inner WPF password box in both directions. Typing
 * reaches the property through Box_PasswordChanged, and a set from code reaches the inner box
 * through OnPasswordChanged. Either path ends in one PasswordChanged routed event.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// Password entry whose Password is a dependency property, raising PasswordChanged on each
    /// change. The typing is done by the WPF password box PART_PasswordBox of its template.
    /// </summary>
    [TemplatePart(Name = "PART_PasswordBox", Type = typeof(System.Windows.Controls.PasswordBox))]
    public class PasswordBox : Control
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
            nameof(Password), typeof(string), typeof(PasswordBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        public static readonly RoutedEvent PasswordChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(PasswordChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PasswordBox));

        /// <summary>
        /// Null until a template with PART_PasswordBox is applied; a value set before then is
        /// copied in by OnApplyTemplate.
        /// </summary>
        private System.Windows.Controls.PasswordBox _box;

        static PasswordBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PasswordBox),
                new FrameworkPropertyMetadata(typeof(PasswordBox)));
        }

        public string Password
        {
            get => (string)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value);
        }

        public event RoutedEventHandler PasswordChanged
        {
            add => AddHandler(PasswordChangedEvent, value);
            remove => RemoveHandler(PasswordChangedEvent, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Unhooks the old inner box so that a replaced template stops feeding this control.
            if (_box != null)
            {
                _box.PasswordChanged -= Box_PasswordChanged;
            }

            _box = GetTemplateChild("PART_PasswordBox") as System.Windows.Controls.PasswordBox;

            if (_box != null)
            {
                _box.Password = Password ?? string.Empty;
                _box.PasswordChanged += Box_PasswordChanged;
            }
        }

        private void Box_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // SetCurrentValue keeps a binding on Password in place, where SetValue would replace
            // it.
            SetCurrentValue(PasswordProperty, _box.Password);
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var passwordBox = (PasswordBox)d;
            // A null password is shown as empty in the inner box, while the property itself keeps
            // null.
            string password = (string)e.NewValue ?? string.Empty;

            // Setting the inner box raises its event again, which then finds nothing changed.
            if (passwordBox._box != null && passwordBox._box.Password != password)
            {
                passwordBox._box.Password = password;
            }

            // Raised only from here, and WPF calls this only when the value actually changes, so
            // setting the same password raises nothing.
            passwordBox.RaiseEvent(new RoutedEventArgs(PasswordChangedEvent, passwordBox));
        }
    }
}
