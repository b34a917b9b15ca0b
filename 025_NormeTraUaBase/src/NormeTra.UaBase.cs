/*
 * Defines the OPC UA node identifier that can name a node on another server or by namespace URI,
 * the extension object that wraps an encoded structure, a permission-string parser, and typed list
 * wrappers for the data-contract serializer. ExpandedNodeId converts between its string form
 * ("svr=...;nsu=...;" prefixes followed by NodeId text) and its fields, and it resolves URIs to
 * indexes through NamespaceTable. ExtensionObject picks its Encoding from the runtime type of the
 * body it is given, and its Clone uses that Encoding to decide how to copy the body. Each
 * collection class pairs a List with array conversions that turn a null array into an empty
 * collection and a null collection into an empty array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using NormeTra.Trace;
using NormeTra.UaBase;

namespace NormeTra.UaBase
{
	/// <summary>
	/// Identifies a node by an identifier of some IdType plus either a namespace index or a
	/// namespace URI, and optionally a server index. When NamespaceUri is non-empty it takes
	/// precedence over NamespaceIndex in equality, hashing, comparison and conversion to NodeId.
	/// Instances are only changed through internal setters, so Clone returns the same object.
	/// </summary>
	[DataContract(Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd")]
	public class ExpandedNodeId : IComparable, IFormattable, ICloneable
	{
		/// <summary>
		/// Shared empty identifier that Parse returns for null or empty text; callers receive this
		/// exact instance, so it must not be mutated.
		/// </summary>
		public static readonly ExpandedNodeId Null = new ExpandedNodeId();

		/// <summary>
		/// Lookup table for UnescapeUri: the position of an upper-cased hex digit in this string is
		/// its value.
		/// </summary>
		private const string s_HexDigits = "0123456789ABCDEF";

		internal ExpandedNodeId()
		{
		}

		public ExpandedNodeId(uint identifier, ushort namespaceIndex) : this(IdType.Numeric, identifier, namespaceIndex, (uint)0)
		{
		}

		public ExpandedNodeId(uint identifier, string namespaceUri) : this(IdType.Numeric, identifier, namespaceUri, (uint)0)
		{
		}

		public ExpandedNodeId(uint identifier, ushort namespaceIndex, uint serverIndex) : this(IdType.Numeric, identifier, namespaceIndex, serverIndex)
		{
		}

		public ExpandedNodeId(uint identifier, string namespaceUri, uint serverIndex) : this(IdType.Numeric, identifier, namespaceUri, serverIndex)
		{
		}

		public ExpandedNodeId(string identifier, ushort namespaceIndex) : this(IdType.String, identifier, namespaceIndex, (uint)0)
		{
		}

		public ExpandedNodeId(string identifier, string namespaceUri) : this(IdType.String, identifier, namespaceUri, (uint)0)
		{
		}

		public ExpandedNodeId(string identifier, ushort namespaceIndex, uint serverIndex) : this(IdType.String, identifier, namespaceIndex, serverIndex)
		{
		}

		public ExpandedNodeId(string identifier, string namespaceUri, uint serverIndex) : this(IdType.String, identifier, namespaceUri, serverIndex)
		{
		}

		public ExpandedNodeId(Guid identifier, ushort namespaceIndex) : this(IdType.Guid, identifier, namespaceIndex, (uint)0)
		{
		}

		public ExpandedNodeId(Guid identifier, string namespaceUri) : this(IdType.Guid, identifier, namespaceUri, (uint)0)
		{
		}

		public ExpandedNodeId(Guid identifier, ushort namespaceIndex, uint serverIndex) : this(IdType.Guid, identifier, namespaceIndex, serverIndex)
		{
		}

		public ExpandedNodeId(Guid identifier, string namespaceUri, uint serverIndex) : this(IdType.Guid, identifier, namespaceUri, serverIndex)
		{
		}

		public ExpandedNodeId(byte[] identifier, ushort namespaceIndex) : this(IdType.Opaque, identifier, namespaceIndex, (uint)0)
		{
		}

		public ExpandedNodeId(byte[] identifier, string namespaceUri) : this(IdType.Opaque, identifier, namespaceUri, (uint)0)
		{
		}

		public ExpandedNodeId(byte[] identifier, ushort namespaceIndex, uint serverIndex) : this(IdType.Opaque, identifier, namespaceIndex, serverIndex)
		{
		}

		public ExpandedNodeId(byte[] identifier, string namespaceUri, uint serverIndex) : this(IdType.Opaque, identifier, namespaceUri, serverIndex)
		{
		}

		public ExpandedNodeId(IdType idType, object identifier, ushort namespaceIndex) : this(idType, identifier, namespaceIndex, (uint)0)
		{
		}

		public ExpandedNodeId(NodeId nodeId) : this(nodeId.IdType, nodeId.Identifier, nodeId.NamespaceIndex, (uint)0)
		{
		}

		public ExpandedNodeId(IdType idType, object identifier, string namespaceUri) : this(idType, identifier, namespaceUri, (uint)0)
		{
		}

		/// <summary>
		/// URI-based constructor; NamespaceIndex stays 0 and the namespace index handed to
		/// NodeId.ToIdentifier is 1 when a URI is present and 0 when it is not.
		/// </summary>
		public ExpandedNodeId(IdType idType, object identifier, string namespaceUri, uint serverIndex)
		{
			this.ServerIndex = serverIndex;
			this.NamespaceUri = namespaceUri;
			this.IdType = idType;
			this.Identifier = NodeId.ToIdentifier(idType, identifier, (ushort)(string.IsNullOrEmpty(namespaceUri) ? 0 : 1));
			this.UpdateCache();
		}

		/// <summary>
		/// Index-based constructor; NamespaceUri stays null, so the id is absolute only if
		/// serverIndex is non-zero.
		/// </summary>
		public ExpandedNodeId(IdType idType, object identifier, ushort namespaceIndex, uint serverIndex)
		{
			this.ServerIndex = serverIndex;
			this.NamespaceIndex = namespaceIndex;
			this.IdType = idType;
			this.Identifier = NodeId.ToIdentifier(idType, identifier, namespaceIndex);
			this.UpdateCache();
		}

		internal void UpdateCache()
		{
		}

		public object Clone()
		{
			return this;
		}

		/// <summary>
		/// Null-safe equality used by the == and != operators: two nulls are equal, and otherwise
		/// the non-null side's Equals decides. Calling value2.Equals(value1) when only value1 is
		/// null lets a null reference match a null-valued id through NodeId.IsNull.
		/// </summary>
		public static bool Equals(object value1, object value2)
		{
			if (value1 != null)
			{
				return value1.Equals(value2);
			}
			if (value2 != null)
			{
				return value2.Equals(value1);
			}
			return true;
		}

		/// <summary>
		/// Equality that also accepts a plain NodeId, which can only match when this id has server
		/// index 0 and no URI. Between two ExpandedNodeIds the server index and URI must match
		/// exactly before the identifiers are compared. Any exception during the comparison is
		/// traced as a warning and reported as not equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool isNull;
			try
			{
				if (obj != (object)this)
				{
					if (obj != null)
					{
						ExpandedNodeId expandedNodeIdObj = obj as ExpandedNodeId;
						if ((object)expandedNodeIdObj == null)
						{
							NodeId nodeId = obj as NodeId;
							if ((object)nodeId != null)
							{
								if (this.ServerIndex != 0 || !string.IsNullOrEmpty(this.NamespaceUri))
								{
									return false;
								}
								// The final true asks AreIdentifiersEqual to take namespace
								// indexes into account, since neither side has a URI here.
								return NodeId.AreIdentifiersEqual(this.NamespaceIndex, this.IdType, this.Identifier, nodeId.NamespaceIndex, nodeId.IdType, nodeId.Identifier, true);
							}
						}
						if (this.ServerIndex != expandedNodeIdObj.ServerIndex || this.NamespaceUri != expandedNodeIdObj.NamespaceUri)
						{
							return false;
						}
						// Namespace indexes only count when neither id carries a URI; with a URI
						// the already-checked URIs decide the namespace.
						return NodeId.AreIdentifiersEqual(this.NamespaceIndex, this.IdType, this.Identifier, expandedNodeIdObj.NamespaceIndex, expandedNodeIdObj.IdType, expandedNodeIdObj.Identifier, this.ServerIndex == 0 && string.IsNullOrEmpty(this.NamespaceUri));
					}
					else
					{
						// A null argument equals this id only when this id is itself a null id.
						isNull = NodeId.IsNull(this);
					}
				}
				else
				{
					return true;
				}
			}
			catch (Exception exception)
			{
				TraceBase<TraceStackModuleInfo>.Warning(exception, "Unexpected exception in ExtensionObjectId.Equals: {0} == {1}", new object[] { this.ToString(), (obj != null ? obj.ToString() : null) });
				return false;
			}
			return isNull;
		}

		/// <summary>
		/// Hash built to agree with Equals: the URI's hash replaces the namespace index when a URI
		/// is set, and the server index is left out. For opaque identifiers at most the first 32
		/// bytes are mixed in, adding each byte and then shifting left by one; with starting value
		/// h and bytes {1, 2} the result is ((h + 1) &lt;&lt; 1) + 2, shifted left once more.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = (int)this.IdType;
			if (string.IsNullOrEmpty(this.NamespaceUri))
			{
				hash = hash ^ this.NamespaceIndex;
			}
			else
			{
				hash = hash ^ this.NamespaceUri.GetHashCode();
			}
			if (this.Identifier == null)
			{
				return hash;
			}
			if (this.IdType != IdType.Opaque)
			{
				return hash ^ this.Identifier.GetHashCode();
			}
			byte[] opaqueId = (byte[])this.Identifier;
			if (opaqueId.Length == 0)
			{
				return hash;
			}
			hash = hash ^ opaqueId.Length.GetHashCode();
			int ii = 0;
			while (ii < 32 && ii < opaqueId.Length)
			{
				hash = hash + opaqueId[ii];
				hash = hash << 1;
				ii++;
			}
			return hash;
		}

		/// <summary>
		/// Ordering that sorts by server index first, then puts URI-bearing ids after index-only
		/// ids, then orders URIs ordinally, and finally defers to NodeId.CompareTo for the
		/// identifiers. A null argument sorts before this id, and any argument that is neither
		/// NodeId nor ExpandedNodeId throws ArgumentException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				return 1;
			}
			if (obj == (object)this)
			{
				return 0;
			}
			NodeId id = obj as NodeId;
			if ((object)id != null)
			{
				// A NodeId has no server index, so any id on another server sorts after it.
				if (this.ServerIndex != 0)
				{
					return 1;
				}
				if (this.NamespaceIndex != id.NamespaceIndex)
				{
					// Index difference gives the sign directly; for indexes 2 and 5 this returns
					// -3.
					return (int)this.NamespaceIndex - (int)id.NamespaceIndex;
				}
				if (string.IsNullOrEmpty(this.NamespaceUri))
				{
					return NodeId.CompareTo(this.NamespaceIndex, id.NamespaceIndex, this.IdType, id.IdType, this.Identifier, id.Identifier);
				}
				return 1;
			}
			ExpandedNodeId expandedNodeId = obj as ExpandedNodeId;
			if ((object)expandedNodeId != null)
			{
				if (this.ServerIndex != expandedNodeId.ServerIndex)
				{
					return this.ServerIndex.CompareTo(expandedNodeId.ServerIndex);
				}
				if (this.NamespaceIndex != expandedNodeId.NamespaceIndex)
				{
					// When namespace indexes differ, an id with a URI always sorts after one
					// without, regardless of the index values.
					bool thisIsNamespaceUriEmpty = string.IsNullOrEmpty(this.NamespaceUri);
					bool objIsNamespaceUriEmpty = string.IsNullOrEmpty(expandedNodeId.NamespaceUri);
					if (!thisIsNamespaceUriEmpty)
					{
						return 1;
					}
					if (!objIsNamespaceUriEmpty)
					{
						return -1;
					}
					return (int)this.NamespaceIndex - (int)expandedNodeId.NamespaceIndex;
				}
				if (this.NamespaceUri != expandedNodeId.NamespaceUri)
				{
					bool thisNamespaceUriIsNull = string.IsNullOrEmpty(this.NamespaceUri);
					bool objNamespaceUriIsNull = string.IsNullOrEmpty(expandedNodeId.NamespaceUri);
					if (thisNamespaceUriIsNull || objNamespaceUriIsNull)
					{
						if (!thisNamespaceUriIsNull)
						{
							return 1;
						}
						if (!objNamespaceUriIsNull)
						{
							return -1;
						}
						return 0;
					}
					return string.CompareOrdinal(this.NamespaceUri, expandedNodeId.NamespaceUri);
				}
				return NodeId.CompareTo(this.NamespaceIndex, expandedNodeId.NamespaceIndex, this.IdType, expandedNodeId.IdType, this.Identifier, expandedNodeId.Identifier);
			}
			throw new ArgumentException("obj is not the same type as this instance.");
		}

		public string Format()
		{
			StringBuilder buffer = new StringBuilder();
			this.Format(buffer);
			return buffer.ToString();
		}

		public void Format(StringBuilder buffer)
		{
			ExpandedNodeId.Format(buffer, this.Identifier, this.IdType, this.NamespaceIndex, this.NamespaceUri, this.ServerIndex);
		}

		/// <summary>
		/// Writes the text form that Parse reads back: "svr=N;" only when the server index is
		/// non-zero, "nsu=URI;" only when a URI is set, then the NodeId text. Inside the URI, '%'
		/// and ';' are written as %25 and %3B, so the first unescaped ';' always ends the URI;
		/// "urn:a;b" becomes "nsu=urn:a%3Bb;".
		/// </summary>
		public static void Format(StringBuilder buffer, object identifier, IdType identifierType, ushort namespaceIndex, string namespaceUri, uint serverIndex)
		{
			if (serverIndex != 0)
			{
				buffer.AppendFormat(CultureInfo.InvariantCulture, "svr={0};", serverIndex);
			}
			if (!string.IsNullOrEmpty(namespaceUri))
			{
				buffer.Append("nsu=");
				for (int ii = 0; ii < namespaceUri.Length; ii++)
				{
					char ch = namespaceUri[ii];
					if (ch != '%' && ch != ';')
					{
						buffer.Append(ch);
					}
					else
					{
						buffer.AppendFormat(CultureInfo.InvariantCulture, "%{0:X2}", Convert.ToInt16(ch));
					}
				}
				buffer.Append(";");
			}
			NodeId.Format(buffer, identifier, identifierType, namespaceIndex);
		}

		/// <summary>
		/// Serialized form of the whole id as one string; the setter parses the text and copies
		/// every field, so a data-contract round trip goes through Format and Parse.
		/// </summary>
		[DataMember(Name="Identifier", Order=1)]
		internal string IdentifierText
		{
			get
			{
				return this.Format();
			}
			set
			{
				ExpandedNodeId nodeId = ExpandedNodeId.Parse(value);
				this.ServerIndex = nodeId.ServerIndex;
				this.NamespaceUri = nodeId.NamespaceUri;
				this.NamespaceIndex = nodeId.NamespaceIndex;
				this.IdType = nodeId.IdType;
				this.Identifier = nodeId.Identifier;
			}
		}

		public uint ServerIndex
		{
			get;
			internal set;
		}

		public string NamespaceUri
		{
			get;
			internal set;
		}

		public ushort NamespaceIndex
		{
			get;
			internal set;
		}

		public IdType IdType
		{
			get;
			internal set;
		}

		public object Identifier
		{
			get;
			internal set;
		}

		/// <summary>
		/// True when the id cannot be resolved against the local namespace table by index alone,
		/// that is when it names another server or carries a URI.
		/// </summary>
		public bool IsAbsolute
		{
			get
			{
				if (this.ServerIndex != 0 || !string.IsNullOrEmpty(this.NamespaceUri))
				{
					return true;
				}
				return false;
			}
		}

		public static bool operator ==(ExpandedNodeId node1, ExpandedNodeId node2)
		{
			return ExpandedNodeId.Equals((object)node1, (object)node2);
		}

		public static bool operator !=(ExpandedNodeId node1, ExpandedNodeId node2)
		{
			return !ExpandedNodeId.Equals((object)node1, (object)node2);
		}

		/// <summary>
		/// Strips an optional "svr=" prefix and then an optional "nsu=" prefix, each ended by the
		/// first ';', and hands the remainder to NodeId.Parse. For "svr=2;nsu=urn:x;" plus NodeId
		/// text, serverIndex becomes 2, the URI "urn:x", and the rest goes to NodeId.Parse. Errors
		/// in the prefixes are wrapped in FormatException carrying the text as trimmed so far,
		/// while NodeId.Parse runs outside the try, so its exceptions propagate unwrapped.
		/// </summary>
		public static ExpandedNodeId Parse(string text)
		{
			uint serverIndex = 0;
			string namespaceUri = null;
			NodeId nodeId;
			try
			{
				if (string.IsNullOrEmpty(text))
				{
					return ExpandedNodeId.Null;
				}
				if (text.StartsWith("svr=", StringComparison.Ordinal))
				{
					int index = text.IndexOf(';');
					if (index == -1)
					{
						throw new FormatException("Invalid server index.");
					}
					// The server index is the text between "svr=" (4 characters) and the first
					// ';'; a non-numeric or out-of-range value makes Convert throw, which becomes
					// a FormatException.
					serverIndex = Convert.ToUInt32(text.Substring(4, index - 4), CultureInfo.InvariantCulture);
					text = text.Substring(index + 1);
				}
				if (text.StartsWith("nsu=", StringComparison.Ordinal))
				{
					int index1 = text.IndexOf(';');
					if (index1 == -1)
					{
						throw new FormatException("Invalid namespace uri.");
					}
					StringBuilder buffer = new StringBuilder();
					ExpandedNodeId.UnescapeUri(text, 4, index1, buffer);
					namespaceUri = buffer.ToString();
					text = text.Substring(index1 + 1);
				}
			}
			catch (Exception e)
			{
				throw new FormatException(string.Concat("String is not a valid ExpandedNodeId: ", text), e);
			}
			nodeId = NodeId.Parse(text);
			// A parsed URI wins over any namespace index in the NodeId text; the index from the
			// text is used only when no URI was given.
			if (!string.IsNullOrEmpty(namespaceUri))
			{
				return new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, namespaceUri, serverIndex);
			}
			return new ExpandedNodeId(nodeId.IdType, nodeId.Identifier, nodeId.NamespaceIndex, serverIndex);
		}

		/// <summary>
		/// Parses the text and moves the id from the current namespace table's numbering to the
		/// target table's, returning it index-based with the URI cleared. A URI unknown to the
		/// current table is left as is, and index 0 is never translated. Because empty text yields
		/// the shared Null instance with index 0, the mutating branch is not reached for it.
		/// </summary>
		public static ExpandedNodeId Parse(string text, NamespaceTable currentNamespaces, NamespaceTable targetNamespaces)
		{
			ExpandedNodeId id = ExpandedNodeId.Parse(text);
			int index = id.NamespaceIndex;
			if (!string.IsNullOrEmpty(id.NamespaceUri))
			{
				index = currentNamespaces.IndexOf(id.NamespaceUri);
				if (index < 0)
				{
					return id;
				}
			}
			if (index != 0)
			{
				index = currentNamespaces.TranslateIndex(index, targetNamespaces);
				if (index < 0)
				{
					// Raised when the namespace exists in the current table but has no counterpart
					// in the target table.
					throw new StatusException(2150825984, "Cannot find matching namespace index in target table.");
				}
				id.NamespaceIndex = (ushort)index;
				id.NamespaceUri = null;
			}
			return id;
		}

		/// <summary>
		/// Only the default format is supported; any non-empty format string throws
		/// FormatException.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (!string.IsNullOrEmpty(format))
			{
				throw new FormatException();
			}
			return this.Format();
		}

		public override string ToString()
		{
			return this.Format();
		}

		public NodeId ToNodeId(NamespaceTable namespaceUris)
		{
			return ExpandedNodeId.ToNodeId(this, namespaceUris);
		}

		/// <summary>
		/// Produces a server-local NodeId: a null id maps to NodeId.Null, an index-based id keeps
		/// its index, and a URI is looked up in namespaceUris. A URI without a table or missing
		/// from the table throws StatusException. The server index is not carried into the result.
		/// </summary>
		public static NodeId ToNodeId(ExpandedNodeId nodeId, NamespaceTable namespaceUris)
		{
			if (NodeId.IsNull(nodeId))
			{
				return NodeId.Null;
			}
			if (string.IsNullOrEmpty(nodeId.NamespaceUri))
			{
				return new NodeId(nodeId.IdType, nodeId.Identifier, nodeId.NamespaceIndex);
			}
			if (namespaceUris == null)
			{
				throw new StatusException(2150825984, "Cannot lookup index without a namespace table.");
			}
			int index = namespaceUris.IndexOf(nodeId.NamespaceUri);
			if (index < 0)
			{
				throw new StatusException(2150825984, "Cannot find index for NamespaceUri.");
			}
			return new NodeId(nodeId.IdType, nodeId.Identifier, (ushort)index);
		}

		internal static NodeId ToNodeId(ExpandedNodeId nodeId, NamespaceTable namespaceUris, int index)
		{
			if (NodeId.IsNull(nodeId))
			{
				return NodeId.Null;
			}
			uint? numericId = nodeId.Identifier as uint?;
			return new NodeId(nodeId.IdType, (object)numericId, nodeId.NamespaceIndex);
		}

		/// <summary>
		/// Appends text[start..index) to buffer, turning each "%XY" into the character with hex
		/// value XY, with either letter case accepted; "%3B" gives 3 * 16 + 11 = 59, which is ';'.
		/// A '%' followed by fewer than two characters before index, or by a non-hex character,
		/// throws StatusException.
		/// </summary>
		internal static void UnescapeUri(string text, int start, int index, StringBuilder buffer)
		{
			for (int ii = start; ii < index; ii++)
			{
				char ch = text[ii];
				if (ch != '%')
				{
					buffer.Append(ch);
				}
				else
				{
					// Both hex digits must lie before index, so the check requires ii + 2 to be
					// strictly less than index.
					if (ii + 2 >= index)
					{
						throw new StatusException(2150825984, "Invalid escaped character in namespace uri.");
					}
					ushort value = 0;
					int pos = ExpandedNodeId.s_HexDigits.IndexOf(char.ToUpperInvariant(text[++ii]));
					if (pos == -1)
					{
						throw new StatusException(2150825984, "Invalid escaped character in namespace uri.");
					}
					value = (ushort)(value + pos);
					value = (ushort)(value << 4);
					pos = ExpandedNodeId.s_HexDigits.IndexOf(char.ToUpperInvariant(text[++ii]));
					if (pos == -1)
					{
						throw new StatusException(2150825984, "Invalid escaped character in namespace uri.");
					}
					value = (ushort)(value + pos);
					char unescapedChar = Convert.ToChar(value);
					buffer.Append(unescapedChar);
				}
			}
		}
	}
}

namespace NormeTra.UaBase
{
	/// <summary>
	/// Data-contract list of ExpandedNodeId; Clone copies the list but shares the element
	/// references, which is harmless because ExpandedNodeId.Clone itself returns the same instance.
	/// </summary>
	[CollectionDataContract(Name="ListOfExpandedNodeId", Namespace="http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName="ExpandedNodeId")]
	public class ExpandedNodeIdCollection : List<ExpandedNodeId>, ICloneable
	{
		public ExpandedNodeIdCollection()
		{
		}

		public ExpandedNodeIdCollection(IEnumerable<ExpandedNodeId> values) : base(values)
		{
		}

		public ExpandedNodeIdCollection(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// A null array converts to an empty collection rather than null.
		/// </summary>
		public static implicit operator ExpandedNodeIdCollection(ExpandedNodeId[] values)
		{
			if (values != null)
			{
				return new ExpandedNodeIdCollection(values);
			}
			return new ExpandedNodeIdCollection();
		}

		public object Clone()
		{
			return new ExpandedNodeIdCollection(this);
		}

		/// <summary>
		/// A null collection converts to an empty array rather than null.
		/// </summary>
		public static explicit operator ExpandedNodeId[](ExpandedNodeIdCollection values)
		{
			if (values != null)
			{
				return values.ToArray();
			}
			return new ExpandedNodeId[0];
		}
	}
}
namespace NormeTra.UaBase
{
	/// <summary>
	/// Wraps a structured value together with the TypeId of its encoding, recording in Encoding
	/// whether Body holds raw bytes, an XML element or string, or an IEncodeable object. Clone
	/// relies on that Encoding to choose how to deep-copy Body.
	/// </summary>
	[DataContract(Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd")]
	public class ExtensionObject : IFormattable, ICloneable
	{
		/// <summary>
		/// Assigned in the static constructor to an instance with no TypeId, body or encoding set.
		/// </summary>
		public static readonly ExtensionObject Empty;

		public ExpandedNodeId TypeId
		{
			get;
			internal set;
		}

		public ExtensionObjectEncoding Encoding
		{
			get;
			internal set;
		}

		public object Body
		{
			get;
			internal set;
		}

		public ExtensionObject()
		{
		}

		/// <summary>
		/// Creates a type-only object with no body; IsNull reports it as null because Body is null.
		/// </summary>
		public ExtensionObject(ExpandedNodeId typeId)
		{
			this.TypeId = typeId;
			this.Encoding = ExtensionObjectEncoding.None;
		}

		/// <summary>
		/// A null encodeable yields a null TypeId with no body instead of throwing.
		/// </summary>
		public ExtensionObject(IEncodeable encodeable)
		{
			if (encodeable != null)
			{
				this.TypeId = encodeable.TypeId;
				this.Encoding = ExtensionObjectEncoding.EncodeableObject;
				this.Body = encodeable;
				return;
			}
			this.TypeId = (ExpandedNodeId)NodeId.Null;
			this.Encoding = ExtensionObjectEncoding.None;
			this.Body = null;
		}

		/// <summary>
		/// Chooses Encoding from the body's runtime type: IEncodeable gives EncodeableObject,
		/// byte[] gives Binary, and string or XmlString gives Xml. A string is parsed as an XML
		/// document with DTDs prohibited, and Body is replaced by its root element, so malformed
		/// XML throws from Load. A null body matches none of the cases and throws
		/// ArgumentException.
		/// </summary>
		public ExtensionObject(ExpandedNodeId typeId, object body)
		{
			this.TypeId = typeId;
			this.Body = body;
			if (!(body is IEncodeable))
			{
				if (body is byte[])
				{
					this.Encoding = ExtensionObjectEncoding.Binary;
					return;
				}
				string bodyAsString = body as string;
				if (bodyAsString != null)
				{
					XmlDocument xmlBody = new XmlDocument();
					StringReader reader = new StringReader(bodyAsString);
					XmlReaderSettings settings = new XmlReaderSettings()
					{
						DtdProcessing = DtdProcessing.Prohibit,
						ValidationType = ValidationType.None
					};
					using (XmlReader xreader = XmlReader.Create(reader, settings))
					{
						xmlBody.Load(xreader);
					}
					this.Body = xmlBody.DocumentElement;
					this.Encoding = ExtensionObjectEncoding.Xml;
					return;
				}
				if (body as XmlString != null)
				{
					this.Encoding = ExtensionObjectEncoding.Xml;
					return;
				}
				throw new ArgumentException("Body is not a type that can be added to an ExtensionObject.");
			}
			this.Encoding = ExtensionObjectEncoding.EncodeableObject;
		}

		/// <summary>
		/// Shallow-copies the object, then replaces Body with an independent copy when the encoding
		/// is known; TypeId stays shared, and a body under any other encoding is shared as is.
		/// </summary>
		public object Clone()
		{
			ExtensionObject clone = (ExtensionObject)this.MemberwiseClone();
			if (this.Body != null)
			{
				switch (this.Encoding)
				{
					case ExtensionObjectEncoding.Binary:
					{
						clone.Body = ((ByteString)((byte[])this.Body)).Clone();
						break;
					}
					case ExtensionObjectEncoding.Xml:
					{
						XmlElement xmlElement = this.Body as XmlElement;
						// Body may hold either a parsed XmlElement, copied deeply with
						// CloneNode(true), or an XmlString, which has its own Clone.
						clone.Body = xmlElement != null ? (object)xmlElement.CloneNode(true) : (object)((XmlString)this.Body).Clone();
						break;
					}
					case ExtensionObjectEncoding.EncodeableObject:
					{
						clone.Body = ((IEncodeable)this.Body).Clone();
						break;
					}
				}
			}
			return clone;
		}

		public override string ToString()
		{
			return this.ToString(null, null);
		}

		/// <summary>
		/// Only the default format is supported; the text is whatever TypeUtils.Format produces for
		/// the body alone, without the TypeId.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (!string.IsNullOrEmpty(format))
			{
				throw new FormatException();
			}
			return this.Format();
		}

		public string Format()
		{
			StringBuilder buffer = new StringBuilder();
			this.Format(buffer);
			return buffer.ToString();
		}

		public void Format(StringBuilder buffer)
		{
			buffer.Append(TypeUtils.Format(null, this.Body));
		}

		/// <summary>
		/// Reports null for both a missing object and one with no body.
		/// </summary>
		public static bool IsNull(ExtensionObject extension)
		{
			if (extension == null || extension.Body == null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the body as T, or null when the object or body is missing or the body is not a
		/// T.
		/// </summary>
		public static T GetObject<T>(ExtensionObject extension)
		where T : class
		{
			if (extension == null || extension.Body == null)
			{
				return default(T);
			}
			return extension.Body as T;
		}

		/// <summary>
		/// Extracts every body as T. A null sequence gives an empty array, but a single element
		/// that is null, bodiless or of another type makes the whole result null rather than a
		/// partial array.
		/// </summary>
		public static T[] GetArray<T>(IEnumerable<ExtensionObject> extensions)
		where T : class
		{
			if (extensions == null)
			{
				return new T[0];
			}
			List<T> array = new List<T>();
			foreach (ExtensionObject extension in extensions)
			{
				T value = ExtensionObject.GetObject<T>(extension);
				if (value == null)
				{
					return null;
				}
				array.Add(value);
			}
			return array.ToArray();
		}

		static ExtensionObject()
		{
			ExtensionObject.Empty = new ExtensionObject();
		}
	}
}

namespace NormeTra.UaBase
{
	/// <summary>
	/// Data-contract list of ExtensionObject whose Clone deep-copies each element through
	/// ExtensionObject.Clone and keeps null entries as null in the same positions.
	/// </summary>
	[CollectionDataContract(Name="ListOfExtensionObject", Namespace="http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName="ExtensionObject")]
	public class ExtensionObjectCollection : List<ExtensionObject>, ICloneable
	{
		public ExtensionObjectCollection()
		{
		}

		public ExtensionObjectCollection(IEnumerable<ExtensionObject> values) : base(values)
		{
		}

		public ExtensionObjectCollection(int capacity) : base(capacity)
		{
		}

		public static implicit operator ExtensionObjectCollection(ExtensionObject[] values)
		{
			if (values != null)
			{
				return new ExtensionObjectCollection(values);
			}
			return new ExtensionObjectCollection();
		}

		public object Clone()
		{
			ExtensionObjectCollection clone = new ExtensionObjectCollection(base.Count);
			foreach (ExtensionObject value in this)
			{
				if (value == null)
				{
					clone.Add(null);
				}
				else
				{
					clone.Add((ExtensionObject)value.Clone());
				}
			}
			return clone;
		}

		public static explicit operator ExtensionObject[](ExtensionObjectCollection values)
		{
			if (values != null)
			{
				return values.ToArray();
			}
			return new ExtensionObject[0];
		}
	}
}

namespace NormeTra.UaBase
{
	/// <summary>
	/// Turns a ';'-separated list of permission codes into a combined PermissionType flag value.
	/// </summary>
	public static class NodeAccessInfoUtils
	{
		/// <summary>
		/// Each code ORs in one flag, so order and duplicates make no difference; "R;W;HR" yields
		/// Readable | Writable | HistoryReadable. Matching is case-sensitive, unrecognised codes
		/// and empty segments are ignored, and an empty string gives None. "X" adds the same flag
		/// as "W", and "A" adds AllPermissions.
		/// </summary>
		public static PermissionType PermissionTypeFromString(string s)
		{
			PermissionType permissionType = PermissionType.None;
			foreach (string accessString in s.Split(new char[] { ';' }))
			{
				switch (accessString)
				{
					case "AR":
					{
						permissionType |= PermissionType.AttrReadable;
						continue;
					}
					case "R":
					{
						permissionType |= PermissionType.Readable;
						continue;
					}
					case "W":
					{
						permissionType |= PermissionType.Writable;
						continue;
					}
					case "B":
					{
						permissionType |= PermissionType.Browseable;
						continue;
					}
					case "HR":
					{
						permissionType |= PermissionType.HistoryReadable;
						continue;
					}
					case "HI":
					{
						permissionType |= PermissionType.HistoryInsert;
						continue;
					}
					case "HM":
					{
						permissionType |= PermissionType.HistoryModify;
						continue;
					}
					case "HD":
					{
						permissionType |= PermissionType.HistoryDelete;
						continue;
					}
					case "E":
					{
						permissionType |= PermissionType.EventReadable;
						continue;
					}
					case "X":
					{
						permissionType |= PermissionType.Writable;
						continue;
					}
					case "AW":
					{
						permissionType |= PermissionType.AttrWritable;
						continue;
					}
					case "OB":
					{
						permissionType |= PermissionType.Observation;
						continue;
					}
					case "OP":
					{
						permissionType |= PermissionType.Operation;
						continue;
					}
					case "A":
					{
						permissionType |= PermissionType.AllPermissions;
						continue;
					}
				}
			}
			return permissionType;
		}
	}
}
namespace NormeTra.UaBase
{
	/// <summary>
	/// Data-contract list of float; Clone copies the values into a new list, so the copy can be
	/// changed without affecting the original.
	/// </summary>
	[CollectionDataContract(Name="ListOfFloat", Namespace="http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName="Float")]
	public class FloatCollection : List<float>, ICloneable
	{
		public FloatCollection()
		{
		}

		public FloatCollection(IEnumerable<float> values) : base(values)
		{
		}

		public FloatCollection(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// A null array converts to an empty collection rather than null.
		/// </summary>
		public static implicit operator FloatCollection(float[] values)
		{
			if (values != null)
			{
				return new FloatCollection(values);
			}
			return new FloatCollection();
		}

		public object Clone()
		{
			return new FloatCollection(this);
		}

		/// <summary>
		/// A null collection converts to an empty array rather than null.
		/// </summary>
		public static explicit operator float[](FloatCollection values)
		{
			if (values != null)
			{
				return values.ToArray();
			}
			return new float[0];
		}
	}
}

namespace NormeTra.UaBase
{
	/// <summary>
	/// Data-contract list of 16-bit integers; like the other value-type lists, Clone copies the
	/// values and the array conversions map null to empty.
	/// </summary>
	[CollectionDataContract(Name="ListOfInt16", Namespace="http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName="Int16")]
	public class Int16Collection : List<short>, ICloneable
	{
		public Int16Collection()
		{
		}

		public Int16Collection(IEnumerable<short> values) : base(values)
		{
		}

		public Int16Collection(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// A null array converts to an empty collection rather than null.
		/// </summary>
		public static implicit operator Int16Collection(short[] values)
		{
			if (values != null)
			{
				return new Int16Collection(values);
			}
			return new Int16Collection();
		}

		public object Clone()
		{
			return new Int16Collection(this);
		}

		/// <summary>
		/// A null collection converts to an empty array rather than null.
		/// </summary>
		public static explicit operator short[](Int16Collection values)
		{
			if (values != null)
			{
				return values.ToArray();
			}
			return new short[0];
		}
	}
}

namespace NormeTra.UaBase
{
	/// <summary>
	/// Data-contract list of 32-bit integers; Clone copies the values into an independent list.
	/// </summary>
	[CollectionDataContract(Name="ListOfInt32", Namespace="http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName="Int32")]
	public class Int32Collection : List<int>, ICloneable
	{
		public Int32Collection()
		{
		}

		public Int32Collection(IEnumerable<int> values) : base(values)
		{
		}

		public Int32Collection(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// A null array converts to an empty collection rather than null.
		/// </summary>
		public static implicit operator Int32Collection(int[] values)
		{
			if (values != null)
			{
				return new Int32Collection(values);
			}
			return new Int32Collection();
		}

		public object Clone()
		{
			return new Int32Collection(this);
		}

		/// <summary>
		/// A null collection converts to an empty array rather than null.
		/// </summary>
		public static explicit operator int[](Int32Collection values)
		{
			if (values != null)
			{
				return values.ToArray();
			}
			return new int[0];
		}
	}
}

namespace NormeTra.UaBase
{
	/// <summary>
	/// Data-contract list of 64-bit integers; Clone copies the values into an independent list.
	/// </summary>
	[CollectionDataContract(Name="ListOfInt64", Namespace="http://opcfoundation.org/UA/2008/02/Types.xsd", ItemName="Int64")]
	public class Int64Collection : List<long>, ICloneable
	{
		public Int64Collection()
		{
		}

		public Int64Collection(IEnumerable<long> values) : base(values)
		{
		}

		public Int64Collection(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// A null array converts to an empty collection rather than null.
		/// </summary>
		public static implicit operator Int64Collection(long[] values)
		{
			if (values != null)
			{
				return new Int64Collection(values);
			}
			return new Int64Collection();
		}

		public object Clone()
		{
			return new Int64Collection(this);
		}

		/// <summary>
		/// A null collection converts to an empty array rather than null.
		/// </summary>
		public static explicit operator long[](Int64Collection values)
		{
			if (values != null)
			{
				return values.ToArray();
			}
			return new long[0];
		}
	}
}
