#pragma warning disable 1591

using System;
using System.Runtime.Serialization;
using NormeTra.UaBase;

namespace TorteRen.Profinet.UaPn
{
    #region PnDeviceDiagnosis Class
    /// <summary>
    /// The PnDeviceDiagnosis structure; the diagnosis variables of the models hold arrays of it, nothing in this part fills
    /// them, so it carries no fields.
    /// </summary>
    [DataContract(Namespace = "http://opcfoundation.org/UA/PROFINET/Types.xsd")]
    public class PnDeviceDiagnosis : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.PnDeviceDiagnosis;

        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PnDeviceDiagnosis_Encoding_DefaultBinary;

        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PnDeviceDiagnosis_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://opcfoundation.org/UA/PROFINET/Types.xsd");
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://opcfoundation.org/UA/PROFINET/Types.xsd");
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return encodeable is PnDeviceDiagnosis;
        }

        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
    }
    #endregion

    #region PnI_M5Data Class
    /// <summary>
    /// The PnI_M5Data structure; the I&amp;M data show an empty one when a station has no I&amp;M5 data, so it carries no
    /// fields.
    /// </summary>
    [DataContract(Namespace = "http://opcfoundation.org/UA/PROFINET/Types.xsd")]
    public class PnI_M5Data : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.PnI_M5Data;

        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.PnI_M5Data_Encoding_DefaultBinary;

        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.PnI_M5Data_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://opcfoundation.org/UA/PROFINET/Types.xsd");
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://opcfoundation.org/UA/PROFINET/Types.xsd");
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return encodeable is PnI_M5Data;
        }

        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
    }
    #endregion

    #region EncodeableTypes
    /// <summary>
    /// Registers the structured types of the PROFINET model.
    /// </summary>
    public class EncodeableTypes
    {
        public static void RegisterEncodeableTypes(MessageContext context)
        {
            context.Factory.AddEncodeableType(typeof(PnOptionSetDeviceRole));
            context.Factory.AddEncodeableType(typeof(PnDeviceDiagnosis));
            context.Factory.AddEncodeableType(typeof(PnI_M5Data));
        }
    }
    #endregion
}

#pragma warning restore 1591
