/*
 * XmlSerializer classes for the ippnio.xml document, nested the way its elements nest: IPPNIO
 * holds the ARs array, each AR holds DevParas, then DevPara with the station's IP, name and ids.
 * The ARARUUID class holds the UUID parts as attributes. Fields without attributes map to child
 * elements of the same name.
 */
namespace TorteRen.Profinet.Configuration.IpPnIo {
    using System.Xml.Serialization;
    
    // The ippnio.xml root and the parts of an AR that ProfinetVariableSource reads: each AR's device
    // parameters (station name, IP address, device and vendor id) and its AR UUID.
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class IPPNIO {
        
        /// <summary>
        /// Reads an ARs element whose children are AR elements, giving one array entry per child.
        /// The field stays null when the ARs element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("AR", IsNullable=false)]
        public IPPNIOAR[] ARs;
    }
    
    /// <summary>
    /// XmlSerializer skips child elements that have no field here, so unmodelled parts of an AR do
    /// not stop deserialization.
    /// </summary>
    [System.Serializable()]
    public class AR {
        
        public ARDevParas DevParas;
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ARDevParas {
        
        public ARDevParasDevPara DevPara;
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ARDevParasDevPara {
        
        /// <summary>
        /// Read from an IP child element, whose octets are the attributes d1 to d4 below.
        /// </summary>
        public ARDevParasDevParaIP IP;
        
        public string StatN;
        
        /// <summary>
        /// DevID and VndID must parse as 0 to 65535; a value outside that range makes
        /// deserialization throw.
        /// </summary>
        public ushort DevID;
        
        public ushort VndID;
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ARDevParasDevParaIP {
        
        /// <summary>
        /// Each octet is a byte attribute, so it must lie between 0 and 255.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d1;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d2;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d3;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d4;
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ARARUUID {
        
        /// <summary>
        /// Together these fields are a uint, two ushorts and eight bytes, 16 bytes in all. This is
        /// the same split that System.Guid's constructor takes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint d1;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort d2;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort d3;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d4;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d5;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d6;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d7;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d8;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d9;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d10;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d11;
    }
}
