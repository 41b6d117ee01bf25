/*
 * View contract that joins IViewCore and IView and adds WPF images at two sizes plus the WPF
 * control it hosts.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Views;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melmenex.Ide.UICore.Interfaces.Views
{
    [ReleasedInterface]
    public interface IWpfView : IViewCore, IView
    {
        ImageSource SmallImageSource { get; }
        ImageSource LargeImageSource { get; }
        Control WpfControl { get; }
    }
}
