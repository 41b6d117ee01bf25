/*
 * Loads the plug-in's icon and loading image from manifest resources under the
 * melmenex.ide.opcuaeditor.Resources prefix. Every property read opens a new stream and builds a
 * new object, which the caller then owns.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace melmenex.ide.opcuaeditor
{
    /// <summary>
    /// The plug-in's images, embedded from the Resources folder.
    /// </summary>
    internal class Resource
    {
        internal static Icon OPCUA
        {
            get { return new Icon(Open("OPCUA.ico")); }
        }

        internal static Bitmap load
        {
            get { return new Bitmap(Open("load.gif")); }
        }

        private static Stream Open(string name)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("melmenex.ide.opcuaeditor.Resources." + name);
        }
    }
}
