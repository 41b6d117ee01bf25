using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using melmenex.ide.opcuaeditor.Interface;

namespace melmenex.ide.opcuaeditor.Object
{
    /// <summary>
    /// The project object of one OPC UA client: its server URL, whether its variables were
    /// mapped, and the name that the generated device, GVL, program and task are named after.
    /// </summary>
    [TypeGuid("{3C4F1B5E-8A2D-4E7B-9C61-0D5A7E2F4B18}")]
    public class OpcUaObject : GenericObject2, IOpcuaObject
    {
        public string ServerUrl { get; set; }
        public bool IsInit { get; set; }
        public string Name { get; set; }
    }
}
