// Stand-in for the PLC IDE host's view and editor interfaces.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.CoDeSys.Core.Objects;

namespace _3S.CoDeSys.Core.Views
{
    [Flags]
    public enum DockingPosition
    {
        Document = 1
    }

    public interface IView
    {
        Control Control { get; }
        string Caption { get; }
    }

    public interface IEditorView : IView
    {
        IEditor Editor { get; }
    }

    public interface IViewFactory
    {
    }

    public interface IEditorViewFactory
    {
        string Name { get; }
        string Description { get; }
        Icon SmallIcon { get; }
        Icon LargeIcon { get; }
        bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes);
    }

    public interface IModelessEditorViewFactory : IEditorViewFactory
    {
        IEditorView Create();
    }

    public delegate bool ContextMenuFilterCallback(Guid commandGuid);

    public interface IFrame
    {
        string CurrentAppName { get; set; }
        IEditorView GetEditorView(IMetaObjectStub metaObject);
        void DisplayContextMenu(Guid defaultCommandGuid, Guid[] additionalCommandGuids, ContextMenuFilterCallback filterCallback, Control control, Point clientPos);
    }
    public interface IFrame2 { }
    public interface IFrame3 { }
    public interface IFrame4 { }
    public interface IFrame5 { }
    public interface IFrame6 { }
    public interface IFrame7 { }
    public interface IFrame8 { }
    public interface IFrame9 { }
    public interface IFrame10 { }
    public interface IFrame11 { }
    public interface IFrame12 { }
    public interface IFrame13 { }
    public interface IFrame14 { }
    public interface IFrame15 { }
    public interface IFrame16 { }
    public interface IFrame17 { }
    public interface IFrame18 { }
}

namespace _3S.CoDeSys.DeviceEditor
{
    public interface IEditorPage
    {
    }
}
