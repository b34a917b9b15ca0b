using NormeTra.UaBase;
using NormeTra.UaServer;
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Landalia.UaLandaliaManagement
{
    #region ServiceResource Class

#if (!OPCUA_EXCLUDE_ServiceResource)
    /// <summary>
    /// The service resource type
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Management/Types.xsd")]
    public class ServiceResource : IEncodeable, ICloneable
    {
        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public ServiceResource()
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
            m_Name = default;
            m_User = default;
            m_PID = default;
            m_Status = default;
            m_StartType = default;
            m_DisplayName = default;
            m_Description = default;
        }
        #endregion
        
        #region Public Properties

        /// <summary>
        /// The name of the service
        /// </summary>
        [DataMember(Name = "Name", IsRequired = false, Order = 1)]
        public string Name
        {
            get => m_Name;
            set => m_Name = value;        }

        /// <summary>
        /// The user the service is running under
        /// </summary>
        [DataMember(Name = "User", IsRequired = false, Order = 2)]
        public string User
        {
            get => m_User;
            set => m_User = value;        }

        /// <summary>
        /// The process identifier
        /// </summary>
        [DataMember(Name = "PID", IsRequired = false, Order = 3)]
        public uint PID
        {
            get => m_PID;
            set => m_PID = value;        }

        /// <summary>
        /// The current status of the service
        /// </summary>
        [DataMember(Name = "Status", IsRequired = false, Order = 4)]
        public string Status
        {
            get => m_Status;
            set => m_Status = value;        }

        /// <summary>
        /// The way the unit is started
        /// </summary>
        [DataMember(Name = "StartType", IsRequired = false, Order = 5)]
        public string StartType
        {
            get => m_StartType;
            set => m_StartType = value;        }

        /// <summary>
        /// The display name of the service
        /// </summary>
        [DataMember(Name = "DisplayName", IsRequired = false, Order = 6)]
        public string DisplayName
        {
            get => m_DisplayName;
            set => m_DisplayName = value;        }

        /// <summary>
        /// The description of the service
        /// </summary>
        [DataMember(Name = "Description", IsRequired = false, Order = 7)]
        public string Description
        {
            get => m_Description;
            set => m_Description = value;        }
        #endregion

        #region IEncodeable Members
        /// <summary>
        /// The identifier for the data type encoding.
        /// </summary>
        public virtual ExpandedNodeId TypeId => DataTypeIds.ServiceResource;

        /// <summary>
        /// The identifier for the default binary encoding.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ServiceResource_Encoding_DefaultBinary;

        /// <summary>
        /// The identifier for the default Xml encoding.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ServiceResource_Encoding_DefaultXml;

        /// <summary>
        /// Encodes the object in a data encoder.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");
            
            encoder.WriteString("Name", Name);
            encoder.WriteString("User", User);
            encoder.WriteUInt32("PID", PID);
            encoder.WriteString("Status", Status);
            encoder.WriteString("StartType", StartType);
            encoder.WriteString("DisplayName", DisplayName);
            encoder.WriteString("Description", Description);

            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes the object from a data decoder.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Management/Types.xsd");

            Name = decoder.ReadString("Name");
            User = decoder.ReadString("User");
            PID = decoder.ReadUInt32("PID");
            Status = decoder.ReadString("Status");
            StartType = decoder.ReadString("StartType");
            DisplayName = decoder.ReadString("DisplayName");
            Description = decoder.ReadString("Description");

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

            if (!(encodeable is ServiceResource value))
            {
                return false;
            }

            if (!TypeUtils.IsEqual(m_Name, value.m_Name)) return false;
            if (!TypeUtils.IsEqual(m_User, value.m_User)) return false;
            if (!TypeUtils.IsEqual(m_PID, value.m_PID)) return false;
            if (!TypeUtils.IsEqual(m_Status, value.m_Status)) return false;
            if (!TypeUtils.IsEqual(m_StartType, value.m_StartType)) return false;
            if (!TypeUtils.IsEqual(m_DisplayName, value.m_DisplayName)) return false;
            if (!TypeUtils.IsEqual(m_Description, value.m_Description)) return false;
            return true;
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public virtual object Clone()
        {
            var copy = (ServiceResource)MemberwiseClone();

            copy.m_Name = (string)TypeUtils.Clone(m_Name);
            copy.m_User = (string)TypeUtils.Clone(m_User);
            copy.m_PID = (uint)TypeUtils.Clone(m_PID);
            copy.m_Status = (string)TypeUtils.Clone(m_Status);
            copy.m_StartType = (string)TypeUtils.Clone(m_StartType);
            copy.m_DisplayName = (string)TypeUtils.Clone(m_DisplayName);
            copy.m_Description = (string)TypeUtils.Clone(m_Description);
            
            return copy;
        }
        #endregion

        #region Private Fields
        private string m_Name;
        private string m_User;
        private uint m_PID;
        private string m_Status;
        private string m_StartType;
        private string m_DisplayName;
        private string m_Description;
        #endregion
    }
#endif
    #endregion
}
