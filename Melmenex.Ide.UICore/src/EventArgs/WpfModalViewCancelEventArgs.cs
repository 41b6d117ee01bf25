/*
 * Event data for a cancelable event about a modal WPF editor view. Handlers read View and can set
 * the inherited Cancel flag. A matching handler delegate is declared alongside.
 */
using System;
using _3S.CoDeSys.Core.Components;
using Melmenex.Ide.UICore.Interfaces.Views;

namespace Melmenex.Ide.UICore.EventArgs
{
    [ReleasedClass]
    public class WpfModalViewCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        IModalWpfEditorView _view;
        public IModalWpfEditorView View
        {
            get => _view;
        }
        public WpfModalViewCancelEventArgs( IModalWpfEditorView view)
        {
            _view = view;
        }
    }

    [ReleasedDelegate]
    public delegate void WpfModalViewCancelEventHandler(object sender, WpfModalViewCancelEventArgs e);
}
