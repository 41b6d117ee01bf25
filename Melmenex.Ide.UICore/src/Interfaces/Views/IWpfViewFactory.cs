/*
 * View factory that can also create WPF views through CreateWpfView.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Views;

namespace Melmenex.Ide.UICore.Interfaces.Views
{
    [ReleasedInterface]
    public interface IWpfViewFactory : IViewFactory
    {
        IWpfView CreateWpfView();
    }
}
