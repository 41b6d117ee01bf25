/*
 * Supplies a modeless editor view for OPC UA setting objects: the host checks object types with
 * AcceptsObjectType, then calls Create for a WPF view.
 */
using System;
using System.Drawing;
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Views;
using melmenex.ide.opcuaeditor.Forms;
using melmenex.ide.opcuaeditor.Object;

namespace melmenex.ide.opcuaeditor.Editor
{
    [TypeGuid("{90E521A6-3FB2-4352-A935-12F840BF38D4}")]
    class OpcUaSettingFactory : IModelessEditorViewFactory
    {
        #region IModelessEditorViewFactory 成员

        public string Name => "OPC_UA配置页面";

        public string Description => "配置OPC_UA各项参数";

        public Icon SmallIcon => Resource.OPCUA;

        /// <summary>
        /// The large icon reuses the small icon.
        /// </summary>
        public Icon LargeIcon => SmallIcon;

        /// <summary>
        /// Accepts OpcUaObject and any subclass; embedded object types are ignored.
        /// </summary>
        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return typeof(OpcUaObject).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Each call returns a new view, so open views share no state through this factory.
        /// </summary>
        public IEditorView Create()
        {
            return new OpcUaSettingWpfView();
        }
        #endregion
    }
}
