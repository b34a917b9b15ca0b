namespace TorteRen.Profinet.Configuration.IpPnIo {
    using System.Xml.Serialization;
    
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class IPPNIOCtlrParasCtlrGate {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d1;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d2;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d3;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte d4;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short ExCRC;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExCRCSpecified;
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class IPPNIOCtlrParasStation {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short ExCRC;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class IPPNIOCtlrParasDevName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short ExCRC;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class IPPNIOCtlrParasModEquId {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short ExCRC;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class IPPNIOAR : AR {
    }
}
