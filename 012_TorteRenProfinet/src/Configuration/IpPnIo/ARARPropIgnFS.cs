namespace TorteRen.Profinet.Configuration.IpPnIo {
    using System.Xml.Serialization;
    
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ARARPropIgnFS {
        
        YES,
        
        NO,
    }
}
