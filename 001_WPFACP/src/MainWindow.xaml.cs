/*
 * Declares the main WPF window's partial class, which holds a nested private STRUCT subtype with
 * one DWORD field and one TIME field.
 */
using melmenex.acpsharp;
using melmenex.acpsharp.plcopen;
using System.Windows;
using System.Windows.Controls;

namespace WPF_ACP
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        private class PLCStruct: STRUCT
        {
            public DWORD child1;
            
            public TIME child2;
        }
    }
}
