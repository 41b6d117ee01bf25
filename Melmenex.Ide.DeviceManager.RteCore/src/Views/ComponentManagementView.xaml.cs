using System.Windows;
using System.Windows.Controls;
using Melmenex.Ide.DeviceManager.RteCore.ViewModels;
using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.DeviceManager.RteCore.Views
{
    /// <summary>
    /// The component management page. The device management tab hands its device to the view
    /// model on navigation; OnNavigatedToAsync then loads both lists.
    /// </summary>
    public partial class ComponentManagementView : UserControl, INavigableView<ComponentManagementViewModel>
    {
        public ComponentManagementView(ComponentManagementViewModel viewModel)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();

            Loaded += (s, e) => ViewModel.AttachEvents();
            Unloaded += (s, e) => ViewModel.DetachEvents();
        }

        public ComponentManagementViewModel ViewModel { get; }
    }
}
