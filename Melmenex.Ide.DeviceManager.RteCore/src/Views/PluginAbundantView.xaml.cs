using System.Windows.Controls;
using Melmenex.Ide.DeviceManager.RteCore.ViewModels;

namespace Melmenex.Ide.DeviceManager.RteCore.Views
{
    /// <summary>
    /// One component's details; its DataContext is a PluginAbundantViewModel.
    /// </summary>
    public partial class PluginAbundantView : UserControl
    {
        public PluginAbundantView()
        {
            InitializeComponent();
        }

        /// <summary>A published component shows the version picked.</summary>
        private void VersionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is PluginAbundantViewModel viewModel && viewModel.SelectionVersionChanged.CanExecute(null))
            {
                viewModel.SelectionVersionChanged.Execute(null);
            }
        }
    }
}
