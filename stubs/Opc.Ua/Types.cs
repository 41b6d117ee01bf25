// Stand-in for the OPC UA stack's data types: node ids, nodes, browse descriptions and results.
using System;
using System.Collections.Generic;

namespace Opc.Ua
{
    public enum IdType { Numeric, String, Guid, Opaque }

    public enum NodeClass
    {
        Unspecified = 0, Object = 1, Variable = 2, Method = 4, ObjectType = 8,
        VariableType = 16, ReferenceType = 32, DataType = 64, View = 128
    }

    public enum BrowseDirection { Forward, Inverse, Both }

    public enum BrowseResultMask : uint { None = 0, All = 63 }

    [Flags]
    public enum AccessLevelType : byte { None = 0, CurrentRead = 1, CurrentWrite = 2 }

    public class ServiceResultException : Exception
    {
        public ServiceResultException(string message) : base(message) { }
    }

    /// <summary>A node id in the text form "ns=2;s=Name", "i=85", "ns=1;g=..." or "ns=1;b=...".</summary>
    public class NodeId
    {
        static readonly string[] prefixes = { "i", "s", "g", "b" };

        public NodeId(uint value, ushort namespaceIndex = 0) : this(IdType.Numeric, value.ToString(), namespaceIndex) { }
        public NodeId(string value, ushort namespaceIndex) : this(IdType.String, value, namespaceIndex) { }

        internal NodeId(IdType idType, string identifier, ushort namespaceIndex)
        {
            IdType = idType;
            Identifier = identifier;
            NamespaceIndex = namespaceIndex;
        }

        public ushort NamespaceIndex { get; }
        public IdType IdType { get; }
        public string Identifier { get; }

        public static NodeId Parse(string text)
        {
            ushort ns = 0;
            string rest = text.Trim();
            if (rest.StartsWith("ns="))
            {
                int semicolon = rest.IndexOf(';');
                if (semicolon < 0)
                    throw new ServiceResultException("BadNodeIdInvalid: " + text);
                ns = ushort.Parse(rest.Substring(3, semicolon - 3));
                rest = rest.Substring(semicolon + 1);
            }
            int index = rest.Length > 1 && rest[1] == '=' ? Array.IndexOf(prefixes, rest.Substring(0, 1)) : -1;
            // Only numeric identifiers are checked here, and a g= or b= identifier is kept as
            // unparsed text; the OPC UA stack parses them as a Guid or base64 and rejects a
            // malformed one.
            if (index < 0 || (index == 0 && !uint.TryParse(rest.Substring(2), out _)))
                throw new ServiceResultException("BadNodeIdInvalid: " + text);
            return new NodeId((IdType)index, rest.Substring(2), ns);
        }

        public static explicit operator NodeId(string text) => Parse(text);

        public override string ToString() => (NamespaceIndex != 0 ? "ns=" + NamespaceIndex + ";" : "") + prefixes[(int)IdType] + "=" + Identifier;
        public override bool Equals(object obj) => obj is NodeId other && other.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
    }

    /// <summary>A node id that may name its namespace by URI and its server by index.</summary>
    public class ExpandedNodeId : IComparable
    {
        public ExpandedNodeId(NodeId nodeId, string namespaceUri = null, uint serverIndex = 0)
        {
            InnerNodeId = nodeId;
            NamespaceUri = namespaceUri;
            ServerIndex = serverIndex;
        }

        public NodeId InnerNodeId { get; }
        public string NamespaceUri { get; }
        public uint ServerIndex { get; }
        public IdType IdType => InnerNodeId.IdType;

        /// <summary>True when the node lives on another server.</summary>
        public bool IsAbsolute => ServerIndex != 0;

        /// <summary>The local node id, with a namespace URI turned into its index; null when it cannot be local.</summary>
        public static NodeId ToNodeId(ExpandedNodeId nodeId, NamespaceTable namespaceTable)
        {
            // IsAbsolute here looks only at the server index, so an id with a namespace URI still
            // reaches the lookup below; in the OPC UA stack IsAbsolute is also true when a
            // namespace URI is set.
            if (nodeId == null || nodeId.IsAbsolute)
                return null;
            if (nodeId.NamespaceUri == null)
                return nodeId.InnerNodeId;
            int index = namespaceTable.GetIndex(nodeId.NamespaceUri);
            return index < 0 ? null : new NodeId(nodeId.IdType, nodeId.InnerNodeId.Identifier, (ushort)index);
        }

        public static explicit operator NodeId(ExpandedNodeId nodeId) => nodeId.InnerNodeId;

        public override string ToString()
        {
            string text = InnerNodeId.ToString();
            if (NamespaceUri != null)
                text = "nsu=" + NamespaceUri + ";" + text.Substring(text.IndexOf(';') + 1);
            return ServerIndex != 0 ? "svr=" + ServerIndex + ";" + text : text;
        }

        public override bool Equals(object obj) => obj is ExpandedNodeId other && other.ToString() == ToString();
        public int CompareTo(object obj) => string.CompareOrdinal(ToString(), obj?.ToString());
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public class NamespaceTable
    {
        readonly List<string> uris;
        public NamespaceTable(IEnumerable<string> uris) { this.uris = new List<string>(uris); }
        public string GetString(uint index) => index < uris.Count ? uris[(int)index] : null;
        public int GetIndex(string uri) => uris.IndexOf(uri);
    }

    public class LocalizedText
    {
        public LocalizedText(string text) { Text = text; }
        public string Text { get; }
        public override string ToString() => Text;
    }

    public class Node
    {
        public NodeId NodeId { get; set; }
        public NodeClass NodeClass { get; set; }
        public LocalizedText DisplayName { get; set; }
    }

    public class VariableNode : Node
    {
        public NodeId DataType { get; set; }
        public int ValueRank { get; set; }
        public uint[] ArrayDimensions { get; set; } = new uint[0];
        public byte AccessLevel { get; set; }
    }

    public class ReferenceDescription
    {
        public ExpandedNodeId NodeId { get; set; }
        public LocalizedText DisplayName { get; set; }
        public NodeClass NodeClass { get; set; }
    }

    public class ReferenceDescriptionCollection : List<ReferenceDescription>
    {
    }

    public class BrowseDescription
    {
        public NodeId NodeId { get; set; }
        public BrowseDirection BrowseDirection { get; set; }
        public NodeId ReferenceTypeId { get; set; }
        public bool IncludeSubtypes { get; set; }
        public uint NodeClassMask { get; set; }
        public uint ResultMask { get; set; }
    }

    public class BrowseDescriptionCollection : List<BrowseDescription>
    {
    }

    public static class ObjectIds
    {
        public static readonly NodeId ObjectsFolder = new NodeId(85);
    }

    public static class ReferenceTypeIds
    {
        public static readonly NodeId HierarchicalReferences = new NodeId(33);
    }
}
