using System.Collections;
using System.Drawing;
using System.Resources;

namespace Melmenex.Ide.Resources.Helpers
{
    /// <summary>
    /// The Windows Forms font of the product: the family is the "FontFamily" string of
    /// FontLoaderHelper.resx.
    /// </summary>
    public static class FontLoaderHelper
    {
        private static readonly string FontFamilyName = LoadFontFamilyName();

        /// <summary>
        /// A font of the resource's family with the size, style and unit of <paramref name="font"/>.
        /// </summary>
        public static Font LoadFontFromResourceAndEmSize(Font font)
        {
            return new Font(FontFamilyName, font.Size, font.Style, font.Unit);
        }

        /// <summary>
        /// Read with a ResourceReader rather than a ResourceManager, which looks at the assembly's
        /// attributes and so would need WPF loaded (not there under Mono).
        /// </summary>
        private static string LoadFontFamilyName()
        {
            using (var stream = typeof(FontLoaderHelper).Assembly.GetManifestResourceStream("Melmenex.Ide.Resources.Helpers.FontLoaderHelper.resources"))
            using (var reader = new ResourceReader(stream))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    if ((string)entry.Key == "FontFamily")
                    {
                        return (string)entry.Value;
                    }
                }
            }

            return null;
        }
    }
}
