using Opc.Ua;
using System.Collections.Generic;

namespace melmenex.ide.opcuaeditor.NodeBrower
{
    /// <summary>
    /// The IEC types that OPC UA built-in data types map to. DateAndTime is the one name that is
    /// not the IEC spelling; callers write it as DATE_AND_TIME.
    /// </summary>
    public enum IecType
    {
        BOOL, SINT, USINT, INT, UINT, DINT, UDINT, LINT, ULINT, REAL, LREAL, STRING, DateAndTime
    }

    public static class MappingHelper
    {
        /// <summary>
        /// The IEC type of the first data type id that is an OPC UA built-in type (namespace 0,
        /// ids 1 Boolean to 13 DateTime); null when none maps.
        /// </summary>
        public static IecType? TryMapBuiltInType(IEnumerable<NodeId> dataTypeIds)
        {
            foreach (NodeId id in dataTypeIds)
            {
                if (id == null || id.NamespaceIndex != 0 || id.IdType != IdType.Numeric)
                {
                    continue;
                }
                switch (id.Identifier)
                {
                    case "1": return IecType.BOOL;
                    case "2": return IecType.SINT;
                    case "3": return IecType.USINT;
                    case "4": return IecType.INT;
                    case "5": return IecType.UINT;
                    case "6": return IecType.DINT;
                    case "7": return IecType.UDINT;
                    case "8": return IecType.LINT;
                    case "9": return IecType.ULINT;
                    case "10": return IecType.REAL;
                    case "11": return IecType.LREAL;
                    case "12": return IecType.STRING;
                    case "13": return IecType.DateAndTime;
                }
            }
            return null;
        }
    }
}
