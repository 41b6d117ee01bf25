/*
 * Hosts the WPF content of the OPC UA settings editor and keeps the owning OpcUaSettingWpfView,
 * whose Reload later sets this control's DataContext to a new view model.
 */
using System.Windows;
using System.Windows.Controls;
using melmenex.ide.opcuaeditor.ViewModel;

namespace melmenex.ide.opcuaeditor.Forms
{
    /// <summary>
    /// OpcUaSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class OpcUaSettingView : UserControl
    {
        public OpcUaSettingWpfView _opcUaSettingWpfView;


        public OpcUaSettingView(OpcUaSettingWpfView opcUaSettingWpfView)
        {
            // Stored before InitializeComponent so the reference is already set when the XAML
            // content is built.
            _opcUaSettingWpfView = opcUaSettingWpfView;
            this.InitializeComponent();
            Loaded += OpcUaSettingView_Loaded;
        }

        private void OpcUaSettingView_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
