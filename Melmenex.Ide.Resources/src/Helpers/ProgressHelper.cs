using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.Resources.Helpers
{
    public static class ProgressHelper
    {
        /// <summary>
        /// Shows <paramref name="message"/> with a running indicator in a modal window until
        /// <paramref name="task"/> ends, then returns its result. With a token source the window
        /// offers Cancel, which cancels that source; the window still waits for the task.
        /// </summary>
        public static Task<T> ShowProgressRingWindow<T>(string message, Task<T> task,
            CancellationTokenSource cancellationTokenSource = null, Window owner = null)
        {
            return ShowAsync(new ProgressWindow(message, true, cancellationTokenSource), task, owner);
        }

        /// <summary>
        /// Like ShowProgressRingWindow, with a progress bar: <paramref name="work"/> gets a callback
        /// taking the progress in percent and a text, and the token of the source (or none).
        /// </summary>
        public static Task<T> ShowProgressBarWindow<T>(string message, Func<Action<double, string>, CancellationToken, Task<T>> work,
            CancellationTokenSource cancellationTokenSource = null, Window owner = null)
        {
            var window = new ProgressWindow(message, false, cancellationTokenSource);
            Task<T> task = work((value, detail) => window.Dispatcher.BeginInvoke(new Action(() => window.Report(value, detail))),
                cancellationTokenSource?.Token ?? CancellationToken.None);
            return ShowAsync(window, task, owner);
        }

        private static async Task<T> ShowAsync<T>(ProgressWindow window, Task<T> task, Window owner)
        {
            Controls.MessageBox.PlaceOver(window, owner);
            // The close is queued on the window's dispatcher, so it runs inside ShowDialog even
            // when the task ends before the window is shown.
            _ = task.ContinueWith(t => window.Dispatcher.BeginInvoke(new Action(window.Complete)), TaskScheduler.Default);

            if (!task.IsCompleted)
            {
                window.ShowDialog();
            }

            return await task;
        }
    }
}
