/*
 * Tells whether a view holds focus, trying IViewCore first and falling back to the view's Control.
 */
using _3S.CoDeSys.Core.Views;
using _3S.CoDeSys.DeviceEditor;
using Melmenex.Ide.UICore.Interfaces.Views;

namespace Melmenex.Ide.UICore.Helpers
{
    public static class ViewHelper
    {
        public static bool ContainsFocus(IView activeView)
        {
            if (activeView is IViewCore view && view.ContainsFocus)
                return true;
            else if (activeView.Control is { ContainsFocus: true })
                return true;

            return false;
        }
    }
}
