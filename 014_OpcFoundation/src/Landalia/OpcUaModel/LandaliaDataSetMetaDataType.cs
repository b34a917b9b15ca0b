/*
 * Provides a DataSetMetaDataType whose field entries use LandaliaFieldMetaData both when read and
 * when written. Instances come from the copy constructor, from Clone (which reuses that
 * constructor), or from Decode. Decode and Encode handle every other property in one fixed order
 * inside the pushed types namespace.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace Landalia.OpcUaModel
{
    /// <summary>
    /// The data contract namespace is the same one pushed in Decode and Encode.
    /// </summary>
    [DataContract(Namespace = "http://opcfoundation.org/UA/2008/02/Types.xsd")]
    public class LandaliaDataSetMetaDataType : DataSetMetaDataType
    {
        /// <summary>
        /// Leaves every property at its base default; Decode then fills them in.
        /// </summary>
        public LandaliaDataSetMetaDataType()
        {
        }

        /// <summary>
        /// Copies every property of the source; only the fields are rewrapped as
        /// LandaliaFieldMetaData, so their custom encoding is used. The collections are assigned by
        /// reference, not copied.
        /// </summary>
        public LandaliaDataSetMetaDataType(DataSetMetaDataType source)
        {
            Namespaces = source.Namespaces;
            StructureDataTypes = source.StructureDataTypes;
            EnumDataTypes = source.EnumDataTypes;
            SimpleDataTypes = source.SimpleDataTypes;
            Name = source.Name;
            Description = source.Description;
            // Each source field is wrapped, even one already of the derived type; an empty Fields
            // gives an empty array, while a null source or null Fields throws here.
            FieldMetaData[] fields = source.Fields.Select(f => new LandaliaFieldMetaData(f)).ToArray();
            Fields = (FieldMetaDataCollection)fields;
            DataSetClassId = source.DataSetClassId;
            ConfigurationVersion = source.ConfigurationVersion;
        }

        public override void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://opcfoundation.org/UA/2008/02/Types.xsd");
            // Reads follow the exact order of Encode, so the two must change together or
            // round-tripping puts values into the wrong properties.
            Namespaces = decoder.ReadStringArray("Namespaces");
            StructureDataTypes = (StructureDescriptionCollection)decoder.ReadEncodeableArray("StructureDataTypes", typeof(StructureDescription));
            EnumDataTypes = (EnumDescriptionCollection)decoder.ReadEncodeableArray("EnumDataTypes", typeof(EnumDescription));
            SimpleDataTypes = (SimpleTypeDescriptionCollection)decoder.ReadEncodeableArray("SimpleDataTypes", typeof(SimpleTypeDescription));
            Name = decoder.ReadString("Name");
            Description = decoder.ReadLocalizedText("Description");
            // Fields are decoded as LandaliaFieldMetaData, not as the base FieldMetaData.
            Fields = (FieldMetaDataCollection)decoder.ReadEncodeableArray("Fields", typeof(LandaliaFieldMetaData));
            DataSetClassId = (Guid)decoder.ReadGuid("DataSetClassId");
            ConfigurationVersion = (ConfigurationVersionDataType)decoder.ReadEncodeable("ConfigurationVersion", typeof(NormeTra.UaBase.ConfigurationVersionDataType));
            decoder.PopNamespace();
        }

        public override void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://opcfoundation.org/UA/2008/02/Types.xsd");
            encoder.WriteStringArray("Namespaces", Namespaces);
            // OfType both casts to IEncodeable and drops null entries; the collection itself must
            // not be null.
            var @array = StructureDataTypes.OfType<IEncodeable>().ToArray();
            encoder.WriteEncodeableArray("StructureDataTypes", @array, typeof(StructureDescription));
            @array = EnumDataTypes.OfType<IEncodeable>().ToArray();
            encoder.WriteEncodeableArray("EnumDataTypes", @array, typeof(EnumDescription));
            @array = SimpleDataTypes.OfType<IEncodeable>().ToArray();
            encoder.WriteEncodeableArray("SimpleDataTypes", @array, typeof(SimpleTypeDescription));
            encoder.WriteString("Name", Name);
            encoder.WriteLocalizedText("Description", Description);
            // Every field is rewrapped before writing, so a plain FieldMetaData added to Fields
            // later is still written with the derived encoding.
            @array = Fields.Select(data => new LandaliaFieldMetaData(data)).OfType<IEncodeable>().ToArray();
            encoder.WriteEncodeableArray("Fields", @array, typeof(LandaliaFieldMetaData));
            encoder.WriteGuid("DataSetClassId", DataSetClassId);
            encoder.WriteEncodeable("ConfigurationVersion", ConfigurationVersion, typeof(NormeTra.UaBase.ConfigurationVersionDataType));
            encoder.PopNamespace();
        }

        public override object Clone()
        {
            // The clone shares the namespace and data type description collections with this
            // instance; only the field entries are new objects.
            return new LandaliaDataSetMetaDataType(this);
        }
    }
}
