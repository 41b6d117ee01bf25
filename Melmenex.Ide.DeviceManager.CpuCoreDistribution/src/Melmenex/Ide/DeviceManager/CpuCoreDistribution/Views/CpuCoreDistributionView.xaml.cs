using System.Windows.Controls;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.ViewModels;
using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Views
{
    /// <summary>
    /// The page of the device management tab; the tab hands its device to the view model and the
    /// navigation calls the view model's OnNavigatedToAsync, which loads the cores.
    /// </summary>
    public partial class CpuCoreDistributionView : UserControl, INavigableView<CpuCoreDistributionViewModel>
    {
        public CpuCoreDistributionView(CpuCoreDistributionViewModel viewModel)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
        }

        public CpuCoreDistributionViewModel ViewModel { get; }
    }
}
