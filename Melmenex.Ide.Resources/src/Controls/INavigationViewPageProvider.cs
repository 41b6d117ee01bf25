/*
 * Supplies the page for a page type; NavigationView uses it instead of creating pages itself.
 */
using System;

namespace Melmenex.Ide.Resources.Controls
{
    public interface INavigationViewPageProvider
    {
        object GetPage(INavigationView navigationView, Type pageType);
    }
}
