/*
 * Names the two application themes, Light and Dark.
 */
namespace Melmenex.Ide.Resources.Appearance
{
    public enum ApplicationTheme
    {
        Light,
        Dark
    }
}
