using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.Resources.Services
{
    public interface INavigationService
    {
        /// <summary>
        /// Lets <paramref name="navigation"/> take its pages from this service's page provider.
        /// </summary>
        void SetNavigationControl(INavigationView navigation);
    }
}
