/*
 * Builds a modal message window whose text, caption and sign are dependency properties for its
 * template, and whose buttons are made in code from the requested button set. The constructor
 * fixes the default Result, and OnApplyTemplate fills PART_Buttons with one button per possible
 * result. A click stores that result and closes the window, so the caller reads Result after the
 * window is gone.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// The window of <see cref="MessageBox"/>; its buttons are put into PART_Buttons.
    /// </summary>
    [TemplatePart(Name = "PART_Buttons", Type = typeof(Panel))]
    internal class MessageBoxWindow : FluentWindow
    {
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(
            nameof(Message), typeof(string), typeof(MessageBoxWindow));

        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register(
            nameof(Glyph), typeof(string), typeof(MessageBoxWindow));

        /// <summary>
        /// Kept for OnApplyTemplate, which runs after the constructor.
        /// </summary>
        private readonly MessageBoxButton _button;

        static MessageBoxWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageBoxWindow),
                new FrameworkPropertyMetadata(typeof(MessageBoxWindow)));
        }

        public MessageBoxWindow(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            Message = message;
            Title = caption;
            Glyph = GetGlyph(image);
            _button = button;
            // Result for closing without a click: OK for OK, No for YesNo, and Cancel for OKCancel
            // and YesNoCancel.
            Result = button == MessageBoxButton.OK ? MessageBoxResult.OK :
                button == MessageBoxButton.YesNo ? MessageBoxResult.No : MessageBoxResult.Cancel;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        /// <summary>
        /// The sign shown beside the message; empty for MessageBoxImage.None.
        /// </summary>
        public string Glyph
        {
            get => (string)GetValue(GlyphProperty);
            set => SetValue(GlyphProperty, value);
        }

        public MessageBoxResult Result { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without a panel named PART_Buttons shows no buttons, and the default
            // Result then stands.
            if (!(GetTemplateChild("PART_Buttons") is Panel panel))
            {
                return;
            }

            // Clearing first keeps a reapplied template from doubling the buttons.
            panel.Children.Clear();
            foreach (MessageBoxResult result in GetResults(_button))
            {
                // The first button is the default. Cancel, or the lone OK of an OK box, answers
                // Escape, so a YesNo box has no Escape button. Example: YesNoCancel gives Yes as
                // the default and Cancel for Escape.
                var button = new Button
                {
                    Content = result.ToString(),
                    MinWidth = 75,
                    Margin = new Thickness(6, 0, 0, 0),
                    IsDefault = panel.Children.Count == 0,
                    IsCancel = result == MessageBoxResult.Cancel || _button == MessageBoxButton.OK
                };
                button.Click += (s, e) =>
                {
                    // Set before Close so the result is in place when the caller reads it.
                    Result = result;
                    Close();
                };
                panel.Children.Add(button);
            }
        }

        /// <summary>
        /// The order here is the order the buttons are added to the panel, and the first entry
        /// becomes the default. Unknown values give a single OK.
        /// </summary>
        private static IEnumerable<MessageBoxResult> GetResults(MessageBoxButton button)
        {
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    return new[] { MessageBoxResult.OK, MessageBoxResult.Cancel };
                case MessageBoxButton.YesNo:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No };
                case MessageBoxButton.YesNoCancel:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel };
                default:
                    return new[] { MessageBoxResult.OK };
            }
        }

        private static string GetGlyph(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return "\u2716";
                case MessageBoxImage.Question:
                    return "?";
                case MessageBoxImage.Warning:
                    return "\u26A0";
                case MessageBoxImage.Information:
                    return "\u2139";
                default:
                    return string.Empty;
            }
        }
    }
}
