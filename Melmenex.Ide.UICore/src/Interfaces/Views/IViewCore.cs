/*
 * Focus and enabled state shared by views; ViewHelper.ContainsFocus checks ContainsFocus here
 * first.
 */
namespace Melmenex.Ide.UICore.Interfaces.Views
{
    public interface IViewCore
    {
        bool ContainsFocus { get; }

        bool Enabled { get; set; }
    }
}
