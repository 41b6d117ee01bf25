/*
 * Event data carrying the culture for a language change, set once at construction.
 */
using System;
using System.Globalization;

namespace Melmenex.Ide.DeviceManager.Core
{
    public class LanguageChangedEventArgs : EventArgs
    {
        public LanguageChangedEventArgs(CultureInfo culture)
        {
            Culture = culture;
        }

        public CultureInfo Culture { get; }
    }
}
