/*
 * Hands one page provider to every navigation control it is given, so pages come from that
 * provider instead of being built by the control.
 */
using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.Resources.Services
{
    public class NavigationService : INavigationService
    {
        private readonly INavigationViewPageProvider _pageProvider;

        public NavigationService(INavigationViewPageProvider pageProvider)
        {
            _pageProvider = pageProvider;
        }

        public void SetNavigationControl(INavigationView navigation)
        {
            navigation.PageProvider = _pageProvider;
        }
    }
}
