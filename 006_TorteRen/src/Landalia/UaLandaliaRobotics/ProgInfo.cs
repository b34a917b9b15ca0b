/*
 * Defines ProgInfo, a record of a selected name, a state and a mode enumeration, and a name/number
 * pair. It can be serialized both as a data contract and through the IEncodeable encoder/decoder
 * pair. The constructor and the OnDeserializing hook share one Initialize, so both creation paths
 * start from the same defaults. Encode and Decode handle the five fields in a single fixed
 * sequence inside a pushed namespace, IsEqual checks the same five fields, and Clone builds on a
 * memberwise copy.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using NormeTra.UaBase;

namespace Landalia.UaLandaliaRobotics
{
    #region ProgInfo Class

    /// <summary>
    /// Description for ProgInfo.
    /// </summary>
    [DataContract(Namespace = "http://landalia.com/UA/Robotics/Types.xsd")]
    public class ProgInfo : IEncodeable , ICloneable
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProgInfo()
        {
            Initialize();
        }
        
        /// <summary>
        /// Runs Initialize before data-contract members are read, because that serializer skips the
        /// constructor. No member is required, so a missing ProState or ProMode stays Unknown.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        /// <summary>
        /// Sets private members to default values.
        /// </summary>
        private void Initialize()
        {
            m_SelName = null;
            // Both enumerations are set to Unknown explicitly rather than left at the enum's zero
            // value. The strings start null and ProIpSnr starts at zero.
            m_ProState = ProStateEnum.Unknown;
            m_ProMode = ProModeEnum.Unknown;
            m_ProIpName = null;
            m_ProIpSnr = 0;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// SelName.
        /// </summary>
        [DataMember(Name = "SelName", IsRequired=false, Order=1)]
        public System.String SelName
        {
            get
            {
                return m_SelName;
            }

            set
            {
                m_SelName = value;
            }
        }

        /// <summary>
        /// ProState.
        /// </summary>
        [DataMember(Name = "ProState", IsRequired=false, Order=2)]
        public ProStateEnum ProState
        {
            get
            {
                return m_ProState;
            }

            set
            {
                m_ProState = value;
            }
        }

        /// <summary>
        /// ProMode.
        /// </summary>
        [DataMember(Name = "ProMode", IsRequired=false, Order=3)]
        public ProModeEnum ProMode
        {
            get
            {
                return m_ProMode;
            }

            set
            {
                m_ProMode = value;
            }
        }

        /// <summary>
        /// ProIpName.
        /// </summary>
        [DataMember(Name = "ProIpName", IsRequired=false, Order=4)]
        public System.String ProIpName
        {
            get
            {
                return m_ProIpName;
            }

            set
            {
                m_ProIpName = value;
            }
        }

        /// <summary>
        /// ProIpSnr.
        /// </summary>
        [DataMember(Name = "ProIpSnr", IsRequired=false, Order=5)]
        public System.Int32 ProIpSnr
        {
            get
            {
                return m_ProIpSnr;
            }

            set
            {
                m_ProIpSnr = value;
            }
        }

        #endregion

        #region IEncodeable Members

        /// <summary>
        /// Get the local encoding for the data type node.
        /// </summary>
        public virtual ExpandedNodeId TypeId => DataTypeIds.ProgInfo;

        /// <summary>
        /// Get the binary encoding for the data type node.
        /// </summary>
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ProgInfo_Encoding_DefaultBinary;

        /// <summary>
        /// Get the xml encoding for the data type node.
        /// </summary>
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ProgInfo_Encoding_DefaultXml;
        

        /// <summary>
        /// Encodes this object.
        /// </summary>
        public virtual void Encode(IEncoder encoder)
        {
        
            // Fields are written in the same order as the DataMember Order values 1 to 5, and
            // Decode reads them in this same sequence. Adding a field means placing it at matching
            // positions in both methods.
            encoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
        
            encoder.WriteString("SelName", SelName);
            // Enumerations go through WriteEnumerated rather than as plain integers. Decode passes
            // the enum type back to ReadEnumerated so the result can be cast to ProStateEnum or
            // ProModeEnum.
            encoder.WriteEnumerated("ProState", ProState);
            encoder.WriteEnumerated("ProMode", ProMode);
            encoder.WriteString("ProIpName", ProIpName);
            encoder.WriteInt32("ProIpSnr", ProIpSnr);
            encoder.PopNamespace();
        }

        /// <summary>
        /// Decodes this object.
        /// </summary>
        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://landalia.com/UA/Robotics/Types.xsd");
        
            SelName = decoder.ReadString("SelName");
            ProState = (ProStateEnum)decoder.ReadEnumerated("ProState", typeof(ProStateEnum));
            ProMode = (ProModeEnum)decoder.ReadEnumerated("ProMode", typeof(ProModeEnum));
            ProIpName = decoder.ReadString("ProIpName");
            ProIpSnr = decoder.ReadInt32("ProIpSnr");

            decoder.PopNamespace();
        }

        /// <summary>
        /// Returns true if the encodeables are equal.
        /// </summary>
        public virtual bool IsEqual(IEncodeable encodeable)
        {
            // Identical references return true at once. A null argument, or one that is not a
            // ProgInfo, fails the as-cast and returns false.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }
        
            ProgInfo value = encodeable as ProgInfo;

            if (value == null)
            {
                return false;
            }

            // The first differing field returns false. For example, two objects with equal SelName
            // but different ProState values stop at the ProState check, before ProMode is looked
            // at.
            if (!TypeUtils.IsEqual(m_SelName, value.m_SelName)) return false;
            if (!TypeUtils.IsEqual(m_ProState, value.m_ProState)) return false;
            if (!TypeUtils.IsEqual(m_ProMode, value.m_ProMode)) return false;
            if (!TypeUtils.IsEqual(m_ProIpName, value.m_ProIpName)) return false;
            if (!TypeUtils.IsEqual(m_ProIpSnr, value.m_ProIpSnr)) return false;

            return true;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Makes a copy of the object.
        /// </summary>
        public virtual object Clone()
        {
            // The memberwise copy already carries all five values. Each is then reassigned from
            // TypeUtils.Clone, which for the enum and Int32 fields unboxes to the same value.
            ProgInfo clone = (ProgInfo)this.MemberwiseClone();
        
            clone.m_SelName = (System.String)TypeUtils.Clone(m_SelName);
            clone.m_ProState = (ProStateEnum)TypeUtils.Clone(m_ProState);
            clone.m_ProMode = (ProModeEnum)TypeUtils.Clone(m_ProMode);
            clone.m_ProIpName = (System.String)TypeUtils.Clone(m_ProIpName);
            clone.m_ProIpSnr = (System.Int32)TypeUtils.Clone(m_ProIpSnr);
            return clone;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing fields for the five properties. Their setters assign any value as given, with no
        /// checks.
        /// </summary>
        private System.String m_SelName;
        private ProStateEnum m_ProState;
        private ProModeEnum m_ProMode;
        private System.String m_ProIpName;
        private System.Int32 m_ProIpSnr;
        #endregion
    }

    #endregion

}
