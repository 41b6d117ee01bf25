/*
 * Contract for a modal WPF editor view, exposing its hosting Window and its associated editor.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using System.Windows;

namespace Melmenex.Ide.UICore.Interfaces.Views
{
    [ReleasedInterface]
    public interface IModalWpfEditorView
    {
        Window Win { get; }
        IEditor Editor { get; }
    }
}
