/*
 * Holds an option set of access flags together with a mask that marks which flags are meaningful.
 * Encode and Decode carry both as one-byte byte strings. Decode keeps only the bits in
 * DefinedBits, so unknown bits from the wire are dropped, and Apply merges another value into this
 * one under its mask.
 */
namespace TorteRen.CTT.NodeManager.Model
{
	using System;
	using System.Runtime.Serialization;

	using NormeTra.UaBase;

	/// <summary>
	/// The AccessRights option set (an OptionSet structure: the flags as Value, the defined flags as ValidBits).
	/// </summary>
	[DataContract(Namespace = Namespaces.ModelXsd)]
	public class AccessRights : IEncodeable, ICloneable
	{
		private const byte DefinedBits = (byte)(AccessRightsFlags.Read | AccessRightsFlags.Write | AccessRightsFlags.Execute);

		/// <summary>
		/// New instances mark every defined flag as valid, so applying a fresh instance overwrites
		/// all three flags.
		/// </summary>
		private byte validBits = DefinedBits;

		[DataMember(Name = "Flags", IsRequired = false, Order = 1)]
		public AccessRightsFlags Flags { get; set; }

		// Takes over the flags the other value marks as valid and keeps the others.
		public void Apply(AccessRights other)
		{
			// Example with distinct flag bits: Flags is Read|Write, other.validBits is
			// Write|Execute and other.Flags is Execute. Read survives the mask, Write is cleared
			// and Execute is set, which gives Read|Execute.
			Flags = (AccessRightsFlags)(((byte)Flags & ~other.validBits) | ((byte)other.Flags & other.validBits));
		}

		public ExpandedNodeId TypeId => DataTypeIds.AccessRights;

		public ExpandedNodeId BinaryEncodingId => ObjectIds.AccessRights_Encoding_DefaultBinary;

		public ExpandedNodeId XmlEncodingId => ObjectIds.AccessRights_Encoding_DefaultXml;

		public void Encode(IEncoder encoder)
		{
			encoder.PushNamespace(Namespaces.ModelXsd);
			encoder.WriteByteString("Value", new[] { (byte)Flags });
			encoder.WriteByteString("ValidBits", new[] { validBits });
			encoder.PopNamespace();
		}

		public void Decode(IDecoder decoder)
		{
			decoder.PushNamespace(Namespaces.ModelXsd);
			byte[] value = decoder.ReadByteString("Value");
			byte[] valid = decoder.ReadByteString("ValidBits");
			// A null or empty byte string yields no flags, and only the first byte is read.
			Flags = (AccessRightsFlags)(value != null && value.Length > 0 ? value[0] & DefinedBits : 0);
			validBits = (byte)(valid != null && valid.Length > 0 ? valid[0] & DefinedBits : 0);
			decoder.PopNamespace();
		}

		public bool IsEqual(IEncodeable encodeable)
		{
			AccessRights value = encodeable as AccessRights;
			return value != null && value.Flags == Flags && value.validBits == validBits;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
