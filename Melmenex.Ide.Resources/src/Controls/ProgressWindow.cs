/*
 * Shows the progress of a running task in a window that its caller must close with Complete.
 * Report updates the bar and the detail text. Cancelling through PART_Cancel or by closing the
 * window signals the token source at most once. Without a token source, the window cannot be
 * closed by hand at all.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// The window of <see cref="Helpers.ProgressHelper"/>: stays open until Complete is called.
    /// Cancel (PART_Cancel, or closing the window) cancels the token source, if there is one.
    /// </summary>
    [TemplatePart(Name = "PART_Cancel", Type = typeof(Button))]
    internal class ProgressWindow : FluentWindow
    {
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(
            nameof(Message), typeof(string), typeof(ProgressWindow));

        public static readonly DependencyProperty DetailProperty = DependencyProperty.Register(
            nameof(Detail), typeof(string), typeof(ProgressWindow));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double), typeof(ProgressWindow), new PropertyMetadata(0d));

        public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Register(
            nameof(IsIndeterminate), typeof(bool), typeof(ProgressWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty CanCancelProperty = DependencyProperty.Register(
            nameof(CanCancel), typeof(bool), typeof(ProgressWindow), new PropertyMetadata(false));

        /// <summary>
        /// Null when cancelling is not offered; Cancel then never touches it, since CanCancel is
        /// false.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Set only by Complete; it is the one flag that lets OnClosing proceed.
        /// </summary>
        private bool _completed;

        static ProgressWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressWindow),
                new FrameworkPropertyMetadata(typeof(ProgressWindow)));
        }

        public ProgressWindow(string message, bool isIndeterminate, CancellationTokenSource cancellationTokenSource)
        {
            Message = message;
            Title = message;
            IsIndeterminate = isIndeterminate;
            // CanCancel starts true only when a token source is given.
            CanCancel = cancellationTokenSource != null;
            _cancellationTokenSource = cancellationTokenSource;
            Width = 380;
            // Fixed width; the height follows the content.
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        /// <summary>
        /// Progress in percent, 0 to 100.
        /// </summary>
        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public bool IsIndeterminate
        {
            get => (bool)GetValue(IsIndeterminateProperty);
            set => SetValue(IsIndeterminateProperty, value);
        }

        public bool CanCancel
        {
            get => (bool)GetValue(CanCancelProperty);
            set => SetValue(CanCancelProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Without a PART_Cancel button, the window can still be cancelled by closing it.
            if (GetTemplateChild("PART_Cancel") is Button cancel)
            {
                cancel.Click += (s, e) => Cancel();
            }
        }

        public void Report(double value, string detail)
        {
            // Value is stored as given; nothing here clamps it.
            Value = value;
            Detail = detail;
        }

        public void Complete()
        {
            // Set before Close, since OnClosing runs during the close and would otherwise veto it.
            _completed = true;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The window closes only with its work; closing it by hand asks for cancellation.
            if (!_completed)
            {
                e.Cancel = true;
                Cancel();
            }

            // Closing handlers run after the veto and see e.Cancel already true.
            base.OnClosing(e);
        }

        private void Cancel()
        {
            // CanCancel turns false on the first call, so repeated clicks or close attempts signal
            // the token only once.
            if (CanCancel)
            {
                CanCancel = false;
                _cancellationTokenSource.Cancel();
            }
        }
    }
}
