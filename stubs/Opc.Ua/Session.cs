// Stand-in for the OPC UA client session. Instead of talking to a server, a session opens the
// address space file that the setting OPCUA_ADDRESS_SPACES maps its endpoint URL to
// ("opc.tcp://127.0.0.1:4840=/path/plant.txt;opc.tcp://...=...").
//
// The file holds one node a line, fields split by '|', '#' starting a comment:
//   namespaces | urn:first | urn:second          (index 0 is the OPC UA namespace)
//   NodeId | parent NodeId or - | NodeClass | DisplayName
//   NodeId | parent NodeId | Variable | DisplayName | DataType NodeId | ValueRank | AccessLevel
// The parent link is the hierarchical reference that browsing follows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Opc.Ua.Client
{
    public class Session
    {
        public const string AddressSpacesSetting = "OPCUA_ADDRESS_SPACES";

        readonly Dictionary<NodeId, Node> nodes = new Dictionary<NodeId, Node>();
        readonly Dictionary<NodeId, NodeId> parents = new Dictionary<NodeId, NodeId>();
        readonly List<NodeId> order = new List<NodeId>();
        bool closed;

        Session(string endpointUrl, string file)
        {
            Endpoint = endpointUrl;
            var uris = new List<string> { "http://opcfoundation.org/UA/" };
            foreach (string line in File.ReadAllLines(file))
            {
                string[] fields = line.Split('#')[0].Split('|').Select(f => f.Trim()).ToArray();
                if (fields.Length < 2)
                    continue;
                if (fields[0] == "namespaces")
                {
                    uris.AddRange(fields.Skip(1));
                    continue;
                }
                var nodeClass = (NodeClass)Enum.Parse(typeof(NodeClass), fields[2]);
                Node node = nodeClass == NodeClass.Variable
                    ? new VariableNode { DataType = NodeId.Parse(fields[4]), ValueRank = int.Parse(fields[5]), AccessLevel = byte.Parse(fields[6]) }
                    : new Node();
                node.NodeId = NodeId.Parse(fields[0]);
                node.NodeClass = nodeClass;
                node.DisplayName = new LocalizedText(fields[3]);
                nodes.Add(node.NodeId, node);
                order.Add(node.NodeId);
                if (fields[1] != "-")
                    parents.Add(node.NodeId, NodeId.Parse(fields[1]));
            }
            NamespaceUris = new NamespaceTable(uris);
        }

        public string Endpoint { get; }
        public NamespaceTable NamespaceUris { get; }

        /// <summary>Connects to the endpoint; fails when the setting maps no address space to it.</summary>
        public static Task<Session> Create(string endpointUrl)
        {
            return Task.Run(() =>
            {
                string setting = Environment.GetEnvironmentVariable(AddressSpacesSetting) ?? "";
                foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = entry.LastIndexOf('=');
                    if (equals > 0 && entry.Substring(0, equals).Trim().TrimEnd('/') == (endpointUrl ?? "").Trim().TrimEnd('/'))
                        return new Session(endpointUrl, entry.Substring(equals + 1).Trim());
                }
                throw new ServiceResultException("BadNotConnected: no server at " + endpointUrl);
            });
        }

        /// <summary>The nodes that the hierarchical references of one node lead to.</summary>
        public ReferenceDescriptionCollection Browse(BrowseDescription nodeToBrowse)
        {
            CheckOpen();
            var result = new ReferenceDescriptionCollection();
            if (!nodes.ContainsKey(nodeToBrowse.NodeId))
                throw new ServiceResultException("BadNodeIdUnknown: " + nodeToBrowse.NodeId);
            if (nodeToBrowse.ReferenceTypeId != null && !nodeToBrowse.ReferenceTypeId.Equals(ReferenceTypeIds.HierarchicalReferences))
                return result;
            foreach (NodeId id in order)
            {
                bool forward = parents.TryGetValue(id, out NodeId parent) && parent.Equals(nodeToBrowse.NodeId);
                bool inverse = parents.TryGetValue(nodeToBrowse.NodeId, out NodeId own) && own.Equals(id);
                if (!(forward && nodeToBrowse.BrowseDirection != BrowseDirection.Inverse) && !(inverse && nodeToBrowse.BrowseDirection != BrowseDirection.Forward))
                    continue;
                Node node = nodes[id];
                if (nodeToBrowse.NodeClassMask != 0 && (nodeToBrowse.NodeClassMask & (uint)node.NodeClass) == 0)
                    continue;
                result.Add(new ReferenceDescription { NodeId = new ExpandedNodeId(id), DisplayName = node.DisplayName, NodeClass = node.NodeClass });
            }
            return result;
        }

        public Node ReadNode(NodeId nodeId)
        {
            CheckOpen();
            if (nodeId == null || !nodes.TryGetValue(nodeId, out Node node))
                throw new ServiceResultException("BadNodeIdUnknown: " + nodeId);
            return node;
        }

        public void Close(int timeout)
        {
            closed = true;
        }

        void CheckOpen()
        {
            if (closed)
                throw new ServiceResultException("BadSessionClosed");
        }
    }
}
