/*
 * Carries the scalar fields of a work order as an encodeable structure. Encode and Decode move ID,
 * AssetID and StartTime in the same order under the model namespace, IsEqual compares all three,
 * and Clone returns a shallow copy.
 */
namespace TorteRen.CTT.NodeManager.Model
{
	using System;
	using System.Runtime.Serialization;

	using NormeTra.UaBase;

	/// <summary>
	/// The WorkOrderType structure (the scalar fields of the WorkOrderVariableType: ID, AssetID, StartTime).
	/// </summary>
	[DataContract(Namespace = Namespaces.ModelXsd)]
	public class WorkOrderType : IEncodeable, ICloneable
	{
		[DataMember(Name = "ID", IsRequired = false, Order = 1)]
		public Uuid ID { get; set; }

		[DataMember(Name = "AssetID", IsRequired = false, Order = 2)]
		public string AssetID { get; set; }

		[DataMember(Name = "StartTime", IsRequired = false, Order = 3)]
		public DateTime StartTime { get; set; }

		public ExpandedNodeId TypeId => DataTypeIds.WorkOrderType;

		public ExpandedNodeId BinaryEncodingId => ObjectIds.WorkOrderType_Encoding_DefaultBinary;

		public ExpandedNodeId XmlEncodingId => ObjectIds.WorkOrderType_Encoding_DefaultXml;

		/// <summary>
		/// Decode reads the fields in this order, so a new field must be added at the same position
		/// in both methods.
		/// </summary>
		public void Encode(IEncoder encoder)
		{
			encoder.PushNamespace(Namespaces.ModelXsd);
			encoder.WriteGuid("ID", ID);
			encoder.WriteString("AssetID", AssetID);
			encoder.WriteDateTime("StartTime", StartTime);
			encoder.PopNamespace();
		}

		public void Decode(IDecoder decoder)
		{
			decoder.PushNamespace(Namespaces.ModelXsd);
			ID = decoder.ReadGuid("ID");
			AssetID = decoder.ReadString("AssetID");
			StartTime = decoder.ReadDateTime("StartTime");
			decoder.PopNamespace();
		}

		public bool IsEqual(IEncodeable encodeable)
		{
			WorkOrderType value = encodeable as WorkOrderType;
			// A null argument, or one that is not a WorkOrderType, is never equal. AssetID is
			// compared by string value.
			return value != null && value.ID.Equals(ID) && value.AssetID == AssetID && value.StartTime == StartTime;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
