// Stand-in for the OPC UA SDK (NormeTra.UaBase): NodeId, the node identifier with its text form (ns=2;s=Name, i=85, g=..., b=...).
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

namespace NormeTra.UaBase
{
    [DataContract(Namespace = Namespaces.OpcUaXsd)]
    public class NodeId : IComparable, IFormattable, ICloneable
    {
        public static readonly NodeId Null = new NodeId();

        public NodeId()
        {
            IdType = IdType.Numeric;
            Identifier = 0u;
        }

        public NodeId(uint value) : this(value, 0)
        {
        }

        public NodeId(uint value, ushort namespaceIndex) : this(IdType.Numeric, value, namespaceIndex)
        {
        }

        public NodeId(int value, ushort namespaceIndex) : this(IdType.Numeric, value, namespaceIndex)
        {
        }

        public NodeId(string value, ushort namespaceIndex) : this(IdType.String, value, namespaceIndex)
        {
        }

        public NodeId(Guid value, ushort namespaceIndex) : this(IdType.Guid, value, namespaceIndex)
        {
        }

        public NodeId(byte[] value, ushort namespaceIndex) : this(IdType.Opaque, value, namespaceIndex)
        {
        }

        public NodeId(IdType idType, object identifier, ushort namespaceIndex)
        {
            IdType = idType;
            NamespaceIndex = namespaceIndex;
            Identifier = ToIdentifier(idType, identifier, namespaceIndex);
        }

        public ushort NamespaceIndex { get; private set; }

        public IdType IdType { get; private set; }

        public object Identifier { get; private set; }

        // Serialized as the single text form (as ExpandedNodeId is).
        [DataMember(Name = "Identifier", Order = 1)]
        internal string IdentifierText
        {
            get => Format();
            set
            {
                NodeId nodeId = Parse(value);
                NamespaceIndex = nodeId.NamespaceIndex;
                IdType = nodeId.IdType;
                Identifier = nodeId.Identifier;
            }
        }

        public static object ToIdentifier(IdType idType, object identifier, ushort namespaceIndex)
        {
            switch (idType)
            {
                case IdType.Numeric:
                    if (identifier == null)
                    {
                        return 0u;
                    }
                    if (identifier is uint)
                    {
                        return identifier;
                    }
                    return Convert.ToUInt32(identifier, CultureInfo.InvariantCulture);
                case IdType.String:
                    if (identifier == null || identifier is string)
                    {
                        return identifier;
                    }
                    return Convert.ToString(identifier, CultureInfo.InvariantCulture);
                case IdType.Guid:
                    if (identifier == null || identifier is Guid)
                    {
                        return identifier;
                    }
                    if (identifier is Uuid)
                    {
                        return (Guid)(Uuid)identifier;
                    }
                    if (identifier is string)
                    {
                        return new Guid((string)identifier);
                    }
                    if (identifier is byte[])
                    {
                        return new Guid((byte[])identifier);
                    }
                    break;
                case IdType.Opaque:
                    if (identifier == null || identifier is byte[])
                    {
                        return identifier;
                    }
                    if (identifier is string)
                    {
                        return Convert.FromBase64String((string)identifier);
                    }
                    break;
            }
            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Identifier of type {0} does not fit IdType {1}.", identifier.GetType().Name, idType), "identifier");
        }

        public static bool IsNull(NodeId nodeId)
        {
            if ((object)nodeId == null)
            {
                return true;
            }
            return nodeId.NamespaceIndex == 0 && IsNullIdentifier(nodeId.IdType, nodeId.Identifier);
        }

        public static bool IsNull(ExpandedNodeId nodeId)
        {
            if ((object)nodeId == null)
            {
                return true;
            }
            return nodeId.NamespaceIndex == 0 && string.IsNullOrEmpty(nodeId.NamespaceUri) && IsNullIdentifier(nodeId.IdType, nodeId.Identifier);
        }

        private static bool IsNullIdentifier(IdType idType, object identifier)
        {
            if (identifier == null)
            {
                return true;
            }
            switch (idType)
            {
                case IdType.Numeric:
                    return Convert.ToUInt32(identifier, CultureInfo.InvariantCulture) == 0;
                case IdType.String:
                    return ((string)identifier).Length == 0;
                case IdType.Guid:
                    return (Guid)identifier == Guid.Empty;
                case IdType.Opaque:
                    return ((byte[])identifier).Length == 0;
            }
            return false;
        }

        public static bool AreIdentifiersEqual(ushort namespaceIndex1, IdType idType1, object identifier1, ushort namespaceIndex2, IdType idType2, object identifier2, bool compareNamespaceIndex)
        {
            if (compareNamespaceIndex && namespaceIndex1 != namespaceIndex2)
            {
                return false;
            }
            bool null1 = IsNullIdentifier(idType1, identifier1);
            bool null2 = IsNullIdentifier(idType2, identifier2);
            if (null1 || null2)
            {
                return null1 && null2;
            }
            if (idType1 != idType2)
            {
                return false;
            }
            return CompareIdentifiers(idType1, identifier1, identifier2) == 0;
        }

        public static int CompareTo(ushort namespaceIndex1, ushort namespaceIndex2, IdType idType1, IdType idType2, object identifier1, object identifier2)
        {
            if (namespaceIndex1 != namespaceIndex2)
            {
                return namespaceIndex1.CompareTo(namespaceIndex2);
            }
            bool null1 = IsNullIdentifier(idType1, identifier1);
            bool null2 = IsNullIdentifier(idType2, identifier2);
            if (null1 || null2)
            {
                return null1 == null2 ? 0 : (null1 ? -1 : 1);
            }
            if (idType1 != idType2)
            {
                return ((int)idType1).CompareTo((int)idType2);
            }
            return CompareIdentifiers(idType1, identifier1, identifier2);
        }

        private static int CompareIdentifiers(IdType idType, object identifier1, object identifier2)
        {
            switch (idType)
            {
                case IdType.Numeric:
                    return Convert.ToUInt32(identifier1, CultureInfo.InvariantCulture).CompareTo(Convert.ToUInt32(identifier2, CultureInfo.InvariantCulture));
                case IdType.String:
                    return string.CompareOrdinal((string)identifier1, (string)identifier2);
                case IdType.Guid:
                    return ((Guid)identifier1).CompareTo((Guid)identifier2);
                case IdType.Opaque:
                    byte[] bytes1 = (byte[])identifier1;
                    byte[] bytes2 = (byte[])identifier2;
                    if (bytes1.Length != bytes2.Length)
                    {
                        return bytes1.Length.CompareTo(bytes2.Length);
                    }
                    for (int ii = 0; ii < bytes1.Length; ii++)
                    {
                        if (bytes1[ii] != bytes2[ii])
                        {
                            return bytes1[ii].CompareTo(bytes2[ii]);
                        }
                    }
                    return 0;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return IsNull(this) ? 0 : 1;
            }
            ExpandedNodeId expandedNodeId = obj as ExpandedNodeId;
            if ((object)expandedNodeId != null)
            {
                return -expandedNodeId.CompareTo(this);
            }
            NodeId nodeId = obj as NodeId;
            if ((object)nodeId == null)
            {
                throw new ArgumentException("obj is not the same type as this instance.");
            }
            return CompareTo(NamespaceIndex, nodeId.NamespaceIndex, IdType, nodeId.IdType, Identifier, nodeId.Identifier);
        }

        public bool Equals(NodeId nodeId)
        {
            if ((object)nodeId == null)
            {
                return IsNull(this);
            }
            return AreIdentifiersEqual(NamespaceIndex, IdType, Identifier, nodeId.NamespaceIndex, nodeId.IdType, nodeId.Identifier, true);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return IsNull(this);
            }
            ExpandedNodeId expandedNodeId = obj as ExpandedNodeId;
            if ((object)expandedNodeId != null)
            {
                return expandedNodeId.Equals(this);
            }
            NodeId nodeId = obj as NodeId;
            if ((object)nodeId == null)
            {
                return false;
            }
            return Equals(nodeId);
        }

        public override int GetHashCode()
        {
            if (IsNullIdentifier(IdType, Identifier))
            {
                return NamespaceIndex;
            }
            int hash = (int)IdType ^ NamespaceIndex;
            if (IdType != IdType.Opaque)
            {
                return hash ^ Identifier.GetHashCode();
            }
            byte[] opaqueId = (byte[])Identifier;
            hash = hash ^ opaqueId.Length.GetHashCode();
            for (int ii = 0; ii < 32 && ii < opaqueId.Length; ii++)
            {
                hash = (hash + opaqueId[ii]) << 1;
            }
            return hash;
        }

        public static bool operator ==(NodeId value1, NodeId value2)
        {
            if ((object)value1 == null)
            {
                return IsNull(value2);
            }
            return value1.Equals(value2);
        }

        public static bool operator !=(NodeId value1, NodeId value2)
        {
            return !(value1 == value2);
        }

        public object Clone()
        {
            return this;
        }

        public string Format()
        {
            StringBuilder buffer = new StringBuilder();
            Format(buffer, Identifier, IdType, NamespaceIndex);
            return buffer.ToString();
        }

        public static void Format(StringBuilder buffer, object identifier, IdType identifierType, ushort namespaceIndex)
        {
            if (namespaceIndex != 0)
            {
                buffer.AppendFormat(CultureInfo.InvariantCulture, "ns={0};", namespaceIndex);
            }
            switch (identifierType)
            {
                case IdType.Numeric:
                    buffer.AppendFormat(CultureInfo.InvariantCulture, "i={0}", identifier ?? 0u);
                    break;
                case IdType.String:
                    buffer.Append("s=").Append((string)identifier);
                    break;
                case IdType.Guid:
                    buffer.Append("g=").Append(((Guid)(identifier ?? Guid.Empty)).ToString("D"));
                    break;
                case IdType.Opaque:
                    buffer.Append("b=").Append(identifier == null ? string.Empty : Convert.ToBase64String((byte[])identifier));
                    break;
            }
        }

        public override string ToString()
        {
            return Format();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (!string.IsNullOrEmpty(format))
            {
                throw new FormatException();
            }
            return Format();
        }

        public static NodeId Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Null;
            }
            try
            {
                ushort namespaceIndex = 0;
                string rest = text;
                if (rest.StartsWith("ns=", StringComparison.Ordinal))
                {
                    int index = rest.IndexOf(';');
                    if (index == -1)
                    {
                        throw new FormatException("Invalid namespace index.");
                    }
                    namespaceIndex = Convert.ToUInt16(rest.Substring(3, index - 3), CultureInfo.InvariantCulture);
                    rest = rest.Substring(index + 1);
                }
                if (rest.Length >= 2 && rest[1] == '=')
                {
                    string value = rest.Substring(2);
                    switch (rest[0])
                    {
                        case 'i':
                            return new NodeId(IdType.Numeric, Convert.ToUInt32(value, CultureInfo.InvariantCulture), namespaceIndex);
                        case 's':
                            return new NodeId(IdType.String, value, namespaceIndex);
                        case 'g':
                            return new NodeId(IdType.Guid, new Guid(value), namespaceIndex);
                        case 'b':
                            return new NodeId(IdType.Opaque, Convert.FromBase64String(value), namespaceIndex);
                    }
                }
                // A bare number is read as a numeric identifier in namespace 0.
                uint numeric;
                if (namespaceIndex == 0 && uint.TryParse(rest, NumberStyles.None, CultureInfo.InvariantCulture, out numeric))
                {
                    return new NodeId(numeric);
                }
                throw new FormatException("Unknown identifier type.");
            }
            catch (Exception e)
            {
                throw new StatusException(e, StatusCodes.BadNodeIdInvalid, string.Concat("Cannot parse node id text: '", text, "'"));
            }
        }

        public ExpandedNodeId ToAbsoluteNodeId(NamespaceTable namespaceTable) => ToAbsoluteNodeId(this, namespaceTable);

        public static ExpandedNodeId ToAbsoluteNodeId(NodeId nodeId, NamespaceTable namespaceTable)
        {
            if (IsNull(nodeId))
            {
                return ExpandedNodeId.Null;
            }
            string namespaceUri = null;
            if (nodeId.NamespaceIndex != 0 && namespaceTable != null)
            {
                namespaceUri = namespaceTable[nodeId.NamespaceIndex];
            }
            if (string.IsNullOrEmpty(namespaceUri))
            {
                return new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, nodeId.NamespaceIndex);
            }
            return new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, namespaceUri);
        }

        public static implicit operator ExpandedNodeId(NodeId nodeId)
        {
            if ((object)nodeId == null)
            {
                return null;
            }
            return new ExpandedNodeId(nodeId);
        }

        public static explicit operator NodeId(ExpandedNodeId nodeId)
        {
            if ((object)nodeId == null)
            {
                return null;
            }
            return new NodeId(nodeId.IdType, nodeId.Identifier, nodeId.NamespaceIndex);
        }
    }
}
