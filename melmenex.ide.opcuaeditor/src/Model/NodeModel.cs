using Opc.Ua;

namespace melmenex.ide.opcuaeditor.Model
{
    /// <summary>
    /// One OPC UA variable picked for reading or writing, with the IEC name and type it is
    /// declared with.
    /// </summary>
    public class NodeModel
    {
        /// <summary>The node id text, e.g. "ns=2;s=Line1.Temperature".</summary>
        public string NodeIDName { get; set; }
        public string NodeName { get; set; }
        /// <summary>The display name of the OPC UA data type.</summary>
        public string NodeType { get; set; }
        public string IECName { get; set; }
        public string IECType { get; set; }
        public ReadWriteType readWriteType { get; set; }
        public AccessLevelType AccessLevelType { get; set; }
    }
}
