/*
 * Connects the WPF settings editor to OPC UA objects in the IDE's editor framework.
 * AcceptsObjectType matches OpcUaObject and any subclass, ignoring embedded types. Create returns
 * a new OpcUaSettingWpfView on each call, and both icons reuse the same OPC UA icon.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Views;
using melmenex.ide.opcuaeditor.Forms;
using melmenex.ide.opcuaeditor.Object;
using System;
using System.Drawing;

namespace melmenex.ide.opcuaeditor.Factory
{
    /// <summary>
    /// The type GUID identifies this factory to the component model.
    /// </summary>
    [TypeGuid("{95ED6A97-F52B-4400-B8F7-658043B6B7C7}")]
    class OpcUaSettingViewFactory : IModelessEditorViewFactory
    {
        #region Implementation of IEditorViewFactory

        public string Name
        {
            get { return "TestDocPage"; }
        }

        public string Description
        {
            get { return "tttttt"; }
        }

        public Icon SmallIcon
        {
            get { return Common.OPCUAIcon; }
        }

        public Icon LargeIcon
        {
            get { return Common.OPCUAIcon; }
        }

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return (typeof(OpcUaObject).IsAssignableFrom(objectType));
        }

        public IEditorView Create()
        {
            return new OpcUaSettingWpfView();
        }

        #endregion
    }

}
