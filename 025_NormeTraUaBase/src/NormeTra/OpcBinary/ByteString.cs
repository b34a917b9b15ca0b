using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ServiceModel.Channels;

using NormeTra.OpcBinary;

namespace NormeTra.OpcBinary
{
    #region ByteOrder Enumeration
#if !NOT_USED
/// <remarks />
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/BinarySchema/")]
public enum ByteOrder {

    /// <remarks />
    BigEndian,

    /// <remarks />
    LittleEndian,
}
#endif
#endregion

#region SwitchOperand Enumeration
#if !NOT_USED
/// <remarks />
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/BinarySchema/")]
public enum SwitchOperand {

    /// <remarks />
    Equals,

    /// <remarks />
    GreaterThan,

    /// <remarks />
    LessThan,

    /// <remarks />
    GreaterThanOrEqual,

    /// <remarks />
    LessThanOrEqual,

    /// <remarks />
    NotEqual,
}
#endif
#endregion
}
