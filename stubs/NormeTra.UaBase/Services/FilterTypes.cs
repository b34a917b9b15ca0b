// Stand-in for the OPC UA SDK (NormeTra.UaBase): content filters, filter operands and monitoring filters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Stub data types for content filters, filter operands and monitoring filters, each tagged
    /// with its data type id and its binary and XML encoding ids. Encode writes the fields in a
    /// fixed order, and Decode reads them back in that same order. A subclass runs its base part
    /// first. Arrays of structures are written from ToArray() and read back as arrays. The implicit
    /// operator on each collection then turns a null array into an empty collection. Operands are
    /// kept as ExtensionObjects, so each one carries its own type. IsEqual and Clone pass to
    /// EncodeableHelper, which walks every instance field by reflection.
    /// </summary>
    public class ContentFilterElement : IEncodeable, ICloneable
    {
        public FilterOperator FilterOperator { get; set; }
        public ExtensionObjectCollection FilterOperands { get; set; } = new ExtensionObjectCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ContentFilterElement;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ContentFilterElement_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ContentFilterElement_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEnumerated("FilterOperator", FilterOperator);
            encoder.WriteExtensionObjectArray("FilterOperands", FilterOperands);
        }

        public virtual void Decode(IDecoder decoder)
        {
            FilterOperator = (FilterOperator)decoder.ReadEnumerated("FilterOperator", typeof(FilterOperator));
            FilterOperands = decoder.ReadExtensionObjectArray("FilterOperands");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ContentFilterElementCollection : CloneableList<ContentFilterElement>
    {
        public ContentFilterElementCollection() { }

        public ContentFilterElementCollection(IEnumerable<ContentFilterElement> collection) : base(collection) { }

        public static implicit operator ContentFilterElementCollection(ContentFilterElement[] values) => values != null ? new ContentFilterElementCollection(values) : new ContentFilterElementCollection();
    }

    public class ContentFilter : IEncodeable, ICloneable
    {
        public ContentFilterElementCollection Elements { get; set; } = new ContentFilterElementCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ContentFilter;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ContentFilter_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ContentFilter_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeableArray("Elements", Elements?.ToArray(), typeof(ContentFilterElement));
        }

        public virtual void Decode(IDecoder decoder)
        {
            Elements = (ContentFilterElement[])decoder.ReadEncodeableArray("Elements", typeof(ContentFilterElement));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class FilterOperand : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.FilterOperand;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.FilterOperand_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.FilterOperand_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
        }

        public virtual void Decode(IDecoder decoder)
        {
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ElementOperand : FilterOperand
    {
        public uint Index { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.ElementOperand;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.ElementOperand_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.ElementOperand_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteUInt32("Index", Index);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            Index = decoder.ReadUInt32("Index");
        }
    }

    public class LiteralOperand : FilterOperand
    {
        public Variant Value { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.LiteralOperand;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.LiteralOperand_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.LiteralOperand_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteVariant("Value", Value);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            Value = decoder.ReadVariant("Value");
        }
    }

    public class AttributeOperand : FilterOperand
    {
        public NodeId NodeId { get; set; }
        public string Alias { get; set; }
        public RelativePath BrowsePath { get; set; } = new RelativePath();
        public uint AttributeId { get; set; }
        public string IndexRange { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.AttributeOperand;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.AttributeOperand_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.AttributeOperand_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteNodeId("NodeId", NodeId);
            encoder.WriteString("Alias", Alias);
            encoder.WriteEncodeable("BrowsePath", BrowsePath, typeof(RelativePath));
            encoder.WriteUInt32("AttributeId", AttributeId);
            encoder.WriteString("IndexRange", IndexRange);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            NodeId = decoder.ReadNodeId("NodeId");
            Alias = decoder.ReadString("Alias");
            BrowsePath = (RelativePath)decoder.ReadEncodeable("BrowsePath", typeof(RelativePath));
            AttributeId = decoder.ReadUInt32("AttributeId");
            IndexRange = decoder.ReadString("IndexRange");
        }
    }

    public class SimpleAttributeOperand : FilterOperand
    {
        public NodeId TypeDefinitionId { get; set; }
        public QualifiedNameCollection BrowsePath { get; set; } = new QualifiedNameCollection();
        public uint AttributeId { get; set; }
        public string IndexRange { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.SimpleAttributeOperand;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.SimpleAttributeOperand_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.SimpleAttributeOperand_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteNodeId("TypeDefinitionId", TypeDefinitionId);
            encoder.WriteQualifiedNameArray("BrowsePath", BrowsePath);
            encoder.WriteUInt32("AttributeId", AttributeId);
            encoder.WriteString("IndexRange", IndexRange);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            TypeDefinitionId = decoder.ReadNodeId("TypeDefinitionId");
            BrowsePath = decoder.ReadQualifiedNameArray("BrowsePath");
            AttributeId = decoder.ReadUInt32("AttributeId");
            IndexRange = decoder.ReadString("IndexRange");
        }
    }

    public class SimpleAttributeOperandCollection : CloneableList<SimpleAttributeOperand>
    {
        public SimpleAttributeOperandCollection() { }

        public SimpleAttributeOperandCollection(IEnumerable<SimpleAttributeOperand> collection) : base(collection) { }

        public static implicit operator SimpleAttributeOperandCollection(SimpleAttributeOperand[] values) => values != null ? new SimpleAttributeOperandCollection(values) : new SimpleAttributeOperandCollection();
    }

    public class ContentFilterElementResult : IEncodeable, ICloneable
    {
        public StatusCode StatusCode { get; set; }
        public StatusCodeCollection OperandStatusCodes { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection OperandDiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ContentFilterElementResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ContentFilterElementResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ContentFilterElementResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteStatusCode("StatusCode", StatusCode);
            encoder.WriteStatusCodeArray("OperandStatusCodes", OperandStatusCodes);
            encoder.WriteDiagnosticInfoArray("OperandDiagnosticInfos", OperandDiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            StatusCode = decoder.ReadStatusCode("StatusCode");
            OperandStatusCodes = decoder.ReadStatusCodeArray("OperandStatusCodes");
            OperandDiagnosticInfos = decoder.ReadDiagnosticInfoArray("OperandDiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ContentFilterElementResultCollection : CloneableList<ContentFilterElementResult>
    {
        public ContentFilterElementResultCollection() { }

        public ContentFilterElementResultCollection(IEnumerable<ContentFilterElementResult> collection) : base(collection) { }

        public static implicit operator ContentFilterElementResultCollection(ContentFilterElementResult[] values) => values != null ? new ContentFilterElementResultCollection(values) : new ContentFilterElementResultCollection();
    }

    public class ContentFilterResult : IEncodeable, ICloneable
    {
        public ContentFilterElementResultCollection ElementResults { get; set; } = new ContentFilterElementResultCollection();
        public DiagnosticInfoCollection ElementDiagnosticInfos { get; set; } = new DiagnosticInfoCollection();

        public virtual ExpandedNodeId TypeId => DataTypeIds.ContentFilterResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ContentFilterResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ContentFilterResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeableArray("ElementResults", ElementResults?.ToArray(), typeof(ContentFilterElementResult));
            encoder.WriteDiagnosticInfoArray("ElementDiagnosticInfos", ElementDiagnosticInfos);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ElementResults = (ContentFilterElementResult[])decoder.ReadEncodeableArray("ElementResults", typeof(ContentFilterElementResult));
            ElementDiagnosticInfos = decoder.ReadDiagnosticInfoArray("ElementDiagnosticInfos");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class MonitoringFilter : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoringFilter;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoringFilter_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoringFilter_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
        }

        public virtual void Decode(IDecoder decoder)
        {
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class DataChangeFilter : MonitoringFilter
    {
        public DataChangeTrigger Trigger { get; set; }
        public uint DeadbandType { get; set; }
        public double DeadbandValue { get; set; }

        public override ExpandedNodeId TypeId => DataTypeIds.DataChangeFilter;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.DataChangeFilter_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.DataChangeFilter_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEnumerated("Trigger", Trigger);
            encoder.WriteUInt32("DeadbandType", DeadbandType);
            encoder.WriteDouble("DeadbandValue", DeadbandValue);
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            Trigger = (DataChangeTrigger)decoder.ReadEnumerated("Trigger", typeof(DataChangeTrigger));
            DeadbandType = decoder.ReadUInt32("DeadbandType");
            DeadbandValue = decoder.ReadDouble("DeadbandValue");
        }
    }

    public class EventFilter : MonitoringFilter
    {
        public SimpleAttributeOperandCollection SelectClauses { get; set; } = new SimpleAttributeOperandCollection();
        public ContentFilter WhereClause { get; set; } = new ContentFilter();

        public override ExpandedNodeId TypeId => DataTypeIds.EventFilter;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.EventFilter_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.EventFilter_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteEncodeableArray("SelectClauses", SelectClauses?.ToArray(), typeof(SimpleAttributeOperand));
            encoder.WriteEncodeable("WhereClause", WhereClause, typeof(ContentFilter));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            SelectClauses = (SimpleAttributeOperand[])decoder.ReadEncodeableArray("SelectClauses", typeof(SimpleAttributeOperand));
            WhereClause = (ContentFilter)decoder.ReadEncodeable("WhereClause", typeof(ContentFilter));
        }
    }

    public class MonitoringFilterResult : IEncodeable, ICloneable
    {
        public virtual ExpandedNodeId TypeId => DataTypeIds.MonitoringFilterResult;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.MonitoringFilterResult_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.MonitoringFilterResult_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
        }

        public virtual void Decode(IDecoder decoder)
        {
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class EventFilterResult : MonitoringFilterResult
    {
        public StatusCodeCollection SelectClauseResults { get; set; } = new StatusCodeCollection();
        public DiagnosticInfoCollection SelectClauseDiagnosticInfos { get; set; } = new DiagnosticInfoCollection();
        public ContentFilterResult WhereClauseResult { get; set; } = new ContentFilterResult();

        public override ExpandedNodeId TypeId => DataTypeIds.EventFilterResult;
        public override ExpandedNodeId BinaryEncodingId => ObjectIds.EventFilterResult_Encoding_DefaultBinary;
        public override ExpandedNodeId XmlEncodingId => ObjectIds.EventFilterResult_Encoding_DefaultXml;

        public override void Encode(IEncoder encoder)
        {
            base.Encode(encoder);
            encoder.WriteStatusCodeArray("SelectClauseResults", SelectClauseResults);
            encoder.WriteDiagnosticInfoArray("SelectClauseDiagnosticInfos", SelectClauseDiagnosticInfos);
            encoder.WriteEncodeable("WhereClauseResult", WhereClauseResult, typeof(ContentFilterResult));
        }

        public override void Decode(IDecoder decoder)
        {
            base.Decode(decoder);
            SelectClauseResults = decoder.ReadStatusCodeArray("SelectClauseResults");
            SelectClauseDiagnosticInfos = decoder.ReadDiagnosticInfoArray("SelectClauseDiagnosticInfos");
            WhereClauseResult = (ContentFilterResult)decoder.ReadEncodeable("WhereClauseResult", typeof(ContentFilterResult));
        }
    }
}
