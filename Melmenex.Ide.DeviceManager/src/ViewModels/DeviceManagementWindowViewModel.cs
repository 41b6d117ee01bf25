/*
 * Holds the device window's tabs and the selected tab. SelectedItem notifies through SetProperty,
 * and adding or removing tabs raises CollectionChanged, which App uses to hide the window when no
 * tabs are left.
 */
using System.Collections.ObjectModel;
using Melmenex.Ide.DeviceManager.Models;
using Melmenex.Ide.Utilities.Common;

namespace Melmenex.Ide.DeviceManager.ViewModels
{
    public class DeviceManagementWindowViewModel : ViewModelBase
    {
        private TabItemData _selectedItem;

        public TabItemData SelectedItem { 
            get => _selectedItem; 
            set => SetProperty(ref _selectedItem, value); 
        }

        public ObservableCollection<TabItemData> TabItems { get; } = new ObservableCollection<TabItemData>();
    }
}
