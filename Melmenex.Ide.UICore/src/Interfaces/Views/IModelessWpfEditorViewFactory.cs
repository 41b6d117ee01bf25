/*
 * Editor view factory that also builds modeless WPF editor views through a parameterless Create.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Views;

namespace Melmenex.Ide.UICore.Interfaces.Views
{
    [ReleasedInterface]
    public interface IModelessWpfEditorViewFactory : IEditorViewFactory
    {
        IWpfEditorView Create();
    }
}
