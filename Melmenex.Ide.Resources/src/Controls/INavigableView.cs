namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// A page that exposes its view model.
    /// </summary>
    public interface INavigableView<out T>
    {
        T ViewModel { get; }
    }
}
