/*
 * Code-behind for a WPF user control whose layout comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace Melmenex.Ide.DeviceManager.RteCore.Component.Views
{
    public partial class PluginConcisionView : UserControl
    {
        public PluginConcisionView()
        {
            // Loads the paired XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
