using Melmenex.Ide.Resources.Controls;
using System;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Models
{
    /// <summary>
    /// NavigationViewItemData
    /// </summary>
    internal class NavigationViewItemData
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type { get; set; }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public IconElement Icon { get; set; }

        ///<summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public NavigationViewItemData[] Items { get; set; }
    }
}
