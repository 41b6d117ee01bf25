using System.Windows;

namespace WPF_ACP;

public partial class App : Application
{
}
