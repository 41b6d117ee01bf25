/*
 * Declares the Navigated event's handler type and its arguments, which carry the page
 * NavigationView has just made current.
 */
using System;

namespace Melmenex.Ide.Resources.Controls
{
    public delegate void NavigatedEventHandler(NavigationView sender, NavigatedEventArgs args);

    public class NavigatedEventArgs : EventArgs
    {
        public NavigatedEventArgs(object page)
        {
            Page = page;
        }

        /// <summary>
        /// The page now shown.
        /// </summary>
        public object Page { get; }
    }
}
