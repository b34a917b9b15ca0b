using NormeTra.UaBase;
using NormeTra.UaServer;
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Landalia.UaLandaliaManagement
{
    #region SmartAttribute Class

#if (!OPCUA_EXCLUDE_SmartAttribute)
    /// <summary>
    /// The extended information for a S.M.A.R.T. Attribute.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class SmartAttribute : IEncodeable, ICloneable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public SmartAttribute()
        {
            Initialize();
        }

        /// <summary>
        /// Called when the instance is being deserialized.
        /// </summary>
        [OnDeserializing()]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        /// <summary>
        /// Sets private members to default values.
        /// </summary>
        private void Initialize()
        {
            m_Id = default;
            m_Name = default;
            m_Current = default;
            m_Worst = default;
            m_Threshold = default;
            m_RawValue = default;
            m_Flags = SmartAttributeFlags.None;
        }
        #endregion
        
        #region Public Properties

        /// <summary>
        /// The S.M.A.R.T. Attribute Id.
        /// </summary>
        [DataMember(Name = "Id", IsRequired = false, Order = 1)]
        public byte Id
        {
            get => m_Id;
            set => m_Id = value;        }

        /// <summary>
        /// The S.M.A.R.T. Attribute name.
        /// </summary>
        [DataMember(Name = "Name", IsRequired = false, Order = 2)]
        public string Name
        {
            get => m_Name;
            set => m_Name = value;        }

        /// <summary>
        /// The current value of the S.M.A.R.T. Attribute.
        /// </summary>
        [DataMember(Name = "Current", IsRequired = false, Order = 3)]
        public byte Current
        {
            get => m_Current;
            set => m_Current = value;        }

        /// <summary>
        /// The worst value of the S.M.A.R.T. Attribute.
        /// </summary>
        [DataMember(Name = "Worst", IsRequired = false, Order = 4)]
        public byte Worst
        {
            get => m_Worst;
            set => m_Worst = value;        }

        /// <summary>
        /// The threshold of the attribute.
        /// </summary>
        [DataMember(Name = "Threshold", IsRequired = false, Order = 5)]
        public byte Threshold
        {
            get => m_Threshold;
            set => m_Threshold = value;        }

        /// <summary>
        /// The absolut value of the attribute.
        /// </summary>
        [DataMember(Name = "RawValue", IsRequired = false, Order = 6)]
        public ulong RawValue
        {
            get => m_RawValue;
            set => m_RawValue = value;        }

        /// <summary>
        /// Metadata flags for S.M.A.R.T. Attribute.
        /// </summary>
        [DataMember(Name = "Flags", IsRequired = false, Order = 7)]
        public SmartAttributeFlags Flags
        {
            get => m_Flags;
            set => m_Flags = value;        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// The identifier for the data type encoding.
        /// </summary>
        public virtual ExpandedNodeId TypeId => DataTypeIds.SmartAttribute;

        /// <summary>
        /// The identifier for the default binary encoding.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.SmartAttribute_Encoding_DefaultBinary;

        /// <summary>
        /// The identifier for the default Xml encoding.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.SmartAttribute_Encoding_DefaultXml;

        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");
            
            encoder.WriteByte("Id", Id);
            encoder.WriteString("Name", Name);
            encoder.WriteByte("Current", Current);
            encoder.WriteByte("Worst", Worst);
            encoder.WriteByte("Threshold", Threshold);
            encoder.WriteUInt64("RawValue", RawValue);
            encoder.WriteEnumerated("Flags", Flags);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            Id = decoder.ReadByte("Id");
            Name = decoder.ReadString("Name");
            Current = decoder.ReadByte("Current");
            Worst = decoder.ReadByte("Worst");
            Threshold = decoder.ReadByte("Threshold");
            RawValue = decoder.ReadUInt64("RawValue");
            Flags = (SmartAttributeFlags)decoder.ReadEnumerated("Flags", typeof(SmartAttributeFlags));

            decoder.PopNamespace();
        }

        /// <summary>
        /// Checks if two objects are equal.
        /// </summary>
        public virtual bool IsEqual(IEncodeable encodeable)
        {
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            if (!(encodeable is SmartAttribute value))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_Id, value.m_Id)) return false;
            if (!TypeUtils.IsEqual(m_Name, value.m_Name)) return false;
            if (!TypeUtils.IsEqual(m_Current, value.m_Current)) return false;
            if (!TypeUtils.IsEqual(m_Worst, value.m_Worst)) return false;
            if (!TypeUtils.IsEqual(m_Threshold, value.m_Threshold)) return false;
            if (!TypeUtils.IsEqual(m_RawValue, value.m_RawValue)) return false;
            if (!TypeUtils.IsEqual(m_Flags, value.m_Flags)) return false;
            return true;
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public virtual object Clone()
        {
            var copy = (SmartAttribute)MemberwiseClone();

            copy.m_Id = (byte)TypeUtils.Clone(m_Id);
            copy.m_Name = (string)TypeUtils.Clone(m_Name);
            copy.m_Current = (byte)TypeUtils.Clone(m_Current);
            copy.m_Worst = (byte)TypeUtils.Clone(m_Worst);
            copy.m_Threshold = (byte)TypeUtils.Clone(m_Threshold);
            copy.m_RawValue = (ulong)TypeUtils.Clone(m_RawValue);
            copy.m_Flags = (SmartAttributeFlags)TypeUtils.Clone(m_Flags);
            
            return copy;
        }
        #endregion

        #region Private Fields
        private byte m_Id;
        private string m_Name;
        private byte m_Current;
        private byte m_Worst;
        private byte m_Threshold;
        private ulong m_RawValue;
        private SmartAttributeFlags m_Flags;
        #endregion
    }
#endif
    #endregion
}
