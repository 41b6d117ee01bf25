using System.Threading.Tasks;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// Told by the navigation view when its page (or the page's DataContext) is shown or left.
    /// </summary>
    public interface INavigationAware
    {
        Task OnNavigatedToAsync();

        Task OnNavigatedFromAsync();
    }
}
