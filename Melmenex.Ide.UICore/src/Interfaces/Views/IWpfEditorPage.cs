/*
 * Editor page contract that adds WPF counterparts for the page icon and content control.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.DeviceEditor;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melmenex.Ide.UICore.Interfaces.Views
{
    [ReleasedInterface]
    public interface IWpfEditorPage : IEditorPage
    {
        ImageSource WpfIcon { get; }
        Control WpfControl { get; }
    }
}
