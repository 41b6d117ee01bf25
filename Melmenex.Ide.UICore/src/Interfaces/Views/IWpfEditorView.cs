using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Views;

namespace Melmenex.Ide.UICore.Interfaces.Views
{
    /// <summary>
    /// An editor view built in WPF, as the modeless WPF editor factory creates it.
    /// </summary>
    [ReleasedInterface]
    public interface IWpfEditorView : IWpfView, IEditorView
    {
    }
}
