using System;
using System.Windows;
using System.Windows.Media;

namespace Melmenex.Ide.DeviceManager.RteCore.Models
{
    /// <summary>
    /// One component: installed on the device (from the plugin service's query) or published in
    /// the package repository (from JFrogService). SsStatus: 0 not a service, 1 running, 2 stopped;
    /// EdStatus: 3 enabled, 4 disabled.
    /// </summary>
    public class ComponentModel
    {
        // Kept boxed: a Visibility field would keep the model from loading where WPF is absent.
        private object _serviceVisibility, _cmpVisibility;

        public string PacketType { get; set; }
        public string Type { get; set; }
        public string ProductName { get; set; }
        public string PluginName { get; set; }
        public string Version { get; set; }
        /// <summary>The installed version shown beside a published one.</summary>
        public string InitiateMode { get; set; }
        public DateTime InstallTime { get; set; }
        public uint EdStatus { get; set; }
        public uint SsStatus { get; set; }
        public bool DisableStatus { get; set; }
        public string Copyright { get; set; }
        public string DebName { get; set; }
        public string Size { get; set; }
        public string Desc { get; set; }
        /// <summary>The package's download address in the repository.</summary>
        public string FullPath { get; set; }
        public Brush ColorE { get; set; }
        public Brush ColorS { get; set; }
        public Brush ColorB { get; set; }
        public Brush ColorG { get; set; }
        public Brush ColorQ { get; set; }
        public Brush ColorJ { get; set; }

        public Visibility ServiceVisibility
        {
            get => _serviceVisibility as Visibility? ?? Visibility.Collapsed;
            set => _serviceVisibility = value;
        }

        public Visibility CmpVisibility
        {
            get => _cmpVisibility as Visibility? ?? Visibility.Collapsed;
            set => _cmpVisibility = value;
        }

        /// <summary>Localized states, read again on each language change.</summary>
        public string SerRunningStatus => LanguageManager.Instance[SsStatus == 2 ? "Stopped1" : "Running1"];
        public string SerStartStatus => LanguageManager.Instance[EdStatus == 3 ? "Enabled" : "Disabled"];
        public string CmpRunningStatus => LanguageManager.Instance[EdStatus == 4 ? "Stopped" : "Running"];

        /// <summary>The same component in the same version: another version is another model.</summary>
        public override bool Equals(object obj) => obj is ComponentModel other && other.PluginName == PluginName && other.Version == Version;

        public override int GetHashCode() => HashCode.Combine(PluginName, Version);
    }
}
