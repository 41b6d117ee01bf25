/*
 * Frame contract that gathers all the listed frame interfaces and adds a WPF Window. It also opens
 * a WPF view from a factory GUID and an object GUID.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Views;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace Melmenex.Ide.UICore.Interfaces.Views
{
    [ReleasedInterface]
    public interface IWpfFrame : IFrame18, IFrame17, IFrame16, IFrame15, IFrame14, IFrame13, IFrame12, IFrame11,
        IFrame10, IFrame9, IFrame8, IFrame7, IFrame6, IFrame5, IFrame4, IFrame3, IFrame2, IFrame
    {
        Window Window { get; }
        IWpfView OpenWpfView(Guid factoryGuid, Guid objGuid);
        new string CurrentAppName { get; set; }
        new IEditorView GetEditorView(IMetaObjectStub metaObject);
        /// <summary>
        /// Control here is the WPF control. Point is written out as System.Drawing.Point because
        /// System.Windows also defines a Point.
        /// </summary>
        new void DisplayContextMenu(Guid defaultCommandGuid, Guid[] additionalCommandGuids,
            ContextMenuFilterCallback filterCallback, Control control, System.Drawing.Point clientPos);
    }
}
