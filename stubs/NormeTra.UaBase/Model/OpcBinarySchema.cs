// Stand-in for the OPC UA SDK (NormeTra.UaBase): the NormeTra.OpcBinary type dictionary schema (OPC Binary, OPC UA Part 3 Annex C) as XmlSerializer classes.
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace NormeTra.OpcBinary
{
    internal static class BinarySchemaNamespaces
    {
        public const string OpcBinary = "http://opcfoundation.org/BinarySchema/";
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    public class Documentation
    {
        /// <summary>
        /// Keeps only the text of a Documentation element, while the OPC Binary schema also allows
        /// any child elements and attributes there; XmlSerializer skips those here because no
        /// member receives them.
        /// </summary>
        [XmlText] public string[] Text { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    public class ImportDirective
    {
        [XmlAttribute] public string Namespace { get; set; }
        [XmlAttribute] public string Location { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    [XmlInclude(typeof(OpaqueType)), XmlInclude(typeof(EnumeratedType)), XmlInclude(typeof(StructuredType))]
    public class TypeDescription
    {
        [XmlElement] public Documentation Documentation { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public ByteOrder DefaultByteOrder { get; set; }
        [XmlIgnore] public bool DefaultByteOrderSpecified { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    public class OpaqueType : TypeDescription
    {
        [XmlAttribute] public int LengthInBits { get; set; }
        [XmlIgnore] public bool LengthInBitsSpecified { get; set; }
        [XmlAttribute, DefaultValue(false)] public bool ByteOrderSignificant { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    public class EnumeratedValue
    {
        [XmlElement] public Documentation Documentation { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int Value { get; set; }
        [XmlIgnore] public bool ValueSpecified { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    public class EnumeratedType : OpaqueType
    {
        [XmlElement("EnumeratedValue")] public EnumeratedValue[] EnumeratedValue { get; set; }
        [XmlAttribute, DefaultValue(false)] public bool IsOptionSet { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    public class FieldType
    {
        [XmlElement] public Documentation Documentation { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public XmlQualifiedName TypeName { get; set; }
        [XmlAttribute] public int Length { get; set; }
        [XmlIgnore] public bool LengthSpecified { get; set; }
        [XmlAttribute] public string LengthField { get; set; }
        [XmlAttribute, DefaultValue(false)] public bool IsLengthInBytes { get; set; }
        [XmlAttribute] public string SwitchField { get; set; }
        [XmlAttribute] public uint SwitchValue { get; set; }
        [XmlIgnore] public bool SwitchValueSpecified { get; set; }
        [XmlAttribute] public SwitchOperand SwitchOperand { get; set; }
        [XmlIgnore] public bool SwitchOperandSpecified { get; set; }
        [XmlAttribute(DataType = "hexBinary")] public byte[] Terminator { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    public class StructuredType : TypeDescription
    {
        [XmlElement("Field")] public FieldType[] Field { get; set; }
        [XmlAttribute] public XmlQualifiedName BaseType { get; set; }
    }

    [XmlType(Namespace = BinarySchemaNamespaces.OpcBinary)]
    [XmlRoot(Namespace = BinarySchemaNamespaces.OpcBinary, IsNullable = false)]
    public class TypeDictionary
    {
        [XmlElement] public Documentation Documentation { get; set; }
        [XmlElement("Import")] public ImportDirective[] Import { get; set; }
        [XmlElement("OpaqueType", typeof(OpaqueType))]
        [XmlElement("EnumeratedType", typeof(EnumeratedType))]
        [XmlElement("StructuredType", typeof(StructuredType))]
        public TypeDescription[] Items { get; set; }
        [XmlAttribute] public string TargetNamespace { get; set; }
        [XmlAttribute] public ByteOrder DefaultByteOrder { get; set; }
        [XmlIgnore] public bool DefaultByteOrderSpecified { get; set; }
    }
}
