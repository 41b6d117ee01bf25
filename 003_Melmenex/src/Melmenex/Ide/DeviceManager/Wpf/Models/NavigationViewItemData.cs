/*
 * Plain data for one navigation entry: display name, description, the page Type to open, icon,
 * ordering priority, and optional child entries that make up a tree.
 */
using System;
using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.DeviceManager.Wpf.Models
{
    internal class NavigationViewItemData
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public Type Type { get; set; }

        public IconElement Icon { get; set; }

        public int Priority { get; set; }

        public NavigationViewItemData[] Items { get; set; }
    }
}
