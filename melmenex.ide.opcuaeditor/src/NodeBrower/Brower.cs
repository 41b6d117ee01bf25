using Opc.Ua;
using Opc.Ua.Client;
using System.Collections.Generic;

namespace melmenex.ide.opcuaeditor.NodeBrower
{
    /// <summary>
    /// Reads what the editor needs to know about a browsed node: its access, whether its id type
    /// is supported and whether it is a variable that maps to one IEC variable.
    /// </summary>
    public class Brower
    {
        public enum BrowseAccess
        {
            None, Read, Write, ReadWrite
        }

        private readonly Session m_session;

        public Brower(Session session)
        {
            m_session = session;
        }

        /// <summary>
        /// The current read and write access of a variable; any other node has none.
        /// </summary>
        public BrowseAccess GetAccessLevel(Node node)
        {
            VariableNode variable = node as VariableNode;
            if (variable == null)
            {
                return BrowseAccess.None;
            }
            AccessLevelType level = (AccessLevelType)variable.AccessLevel;
            bool read = (level & AccessLevelType.CurrentRead) != 0;
            bool write = (level & AccessLevelType.CurrentWrite) != 0;
            if (read && write)
            {
                return BrowseAccess.ReadWrite;
            }
            return read ? BrowseAccess.Read : write ? BrowseAccess.Write : BrowseAccess.None;
        }

        /// <summary>
        /// Numeric and string node ids are supported; GUID and opaque ids are not.
        /// </summary>
        public bool IsSupportedNodeIdType(IdType idType)
        {
            return idType == IdType.Numeric || idType == IdType.String;
        }

        /// <summary>
        /// True for a scalar variable (value rank -1). Gives its value rank, array dimensions, data
        /// type id and the display name of that data type, read from the server.
        /// </summary>
        public bool IsVariable(Session session, Node node, out int valueRank, out IEnumerable<uint> arrayDimensions, out IEnumerable<NodeId> dataTypeIds, out string dataTypeName)
        {
            valueRank = 0;
            arrayDimensions = new uint[0];
            dataTypeIds = new NodeId[0];
            dataTypeName = null;
            VariableNode variable = node as VariableNode;
            if (variable == null)
            {
                return false;
            }
            valueRank = variable.ValueRank;
            arrayDimensions = variable.ArrayDimensions;
            dataTypeIds = new NodeId[] { variable.DataType };
            dataTypeName = (session ?? m_session).ReadNode(variable.DataType).DisplayName.Text;
            return valueRank == -1;
        }
    }
}
