namespace TorteRen.Profinet.Configuration.Pndev {
    using System.Xml.Serialization;
    
    // The pndev1.xml root; ProfinetVariableSource only deserializes it and reads none of its content.
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Driver {
    }
}
