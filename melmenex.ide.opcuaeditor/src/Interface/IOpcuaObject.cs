/*
 * Members an OPC UA object adds to IObject: server URL, name and an initialization flag.
 */
using _3S.CoDeSys.Core.Objects;

namespace melmenex.ide.opcuaeditor.Interface
{
    internal interface IOpcuaObject : IObject
    {
        string ServerUrl { get; set; }
        bool IsInit { get; set; }
        string Name { get; set; }
    }
}
