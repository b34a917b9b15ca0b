/*
 * Subclass of FieldMetaData that can be built from an existing instance and that sets the standard
 * types namespace around encoding and decoding. The copy constructor assigns each listed property
 * from the source. Encode and Decode push the namespace, delegate to the base implementation and
 * pop it again.
 */
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.OpcUaModel
{
    /// <summary>
    /// Field metadata encoded under the standard OPC UA types namespace, like LandaliaDataSetMetaDataType.
    /// </summary>
    [DataContract(Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd")]
    public class LandaliaFieldMetaData : FieldMetaData
    {
        public LandaliaFieldMetaData()
        {
        }

        public LandaliaFieldMetaData(FieldMetaData source)
        {
            Name = source.Name;
            Description = source.Description;
            FieldFlags = source.FieldFlags;
            BuiltInType = source.BuiltInType;
            DataType = source.DataType;
            ValueRank = source.ValueRank;
            ArrayDimensions = source.ArrayDimensions;
            MaxStringLength = source.MaxStringLength;
            DataSetFieldId = source.DataSetFieldId;
            Properties = source.Properties;
        }

        public override void Decode(IDecoder decoder)
        {
            // Pushing before the base call and popping after it means every field the base reads
            // is decoded under this namespace.
            decoder.PushNamespace("http://opcfoundation.org/UA/2008/02/Types.xsd");
            base.Decode(decoder);
            decoder.PopNamespace();
        }

        public override void Encode(IEncoder encoder)
        {
            // The same order holds when encoding, so output and input use matching namespaces.
            encoder.PushNamespace("http://opcfoundation.org/UA/2008/02/Types.xsd");
            base.Encode(encoder);
            encoder.PopNamespace();
        }
    }
}
