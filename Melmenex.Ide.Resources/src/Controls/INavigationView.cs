namespace Melmenex.Ide.Resources.Controls
{
    public interface INavigationView
    {
        /// <summary>
        /// Supplies the page for a page type; without one the view creates the page itself.
        /// </summary>
        INavigationViewPageProvider PageProvider { get; set; }
    }
}
