// Stand-in for the OPC UA SDK (NormeTra.UaBase): the built-in type, id type and value rank enumerations of the specification.
using System;

namespace NormeTra.UaBase
{
    public enum BuiltInType
    {
        Null = 0,
        Boolean = 1,
        SByte = 2,
        Byte = 3,
        Int16 = 4,
        UInt16 = 5,
        Int32 = 6,
        UInt32 = 7,
        Int64 = 8,
        UInt64 = 9,
        Float = 10,
        Double = 11,
        String = 12,
        DateTime = 13,
        Guid = 14,
        ByteString = 15,
        XmlElement = 16,
        NodeId = 17,
        ExpandedNodeId = 18,
        StatusCode = 19,
        QualifiedName = 20,
        LocalizedText = 21,
        ExtensionObject = 22,
        DataValue = 23,
        Variant = 24,
        DiagnosticInfo = 25,
        Number = 26,
        Integer = 27,
        UInteger = 28,
        Enumeration = 29
    }

    public enum IdType
    {
        Numeric = 0,
        String = 1,
        Guid = 2,
        Opaque = 3
    }

    public static class ValueRanks
    {
        public const int ScalarOrOneDimension = -3;
        public const int Any = -2;
        public const int Scalar = -1;
        public const int OneOrMoreDimensions = 0;
        public const int OneDimension = 1;
    }

    [Flags]
    public enum LimitBits : uint
    {
        None = 0x0000,
        Low = 0x0100,
        High = 0x0200,
        Constant = 0x0300
    }

    [Flags]
    public enum AggregateBits : uint
    {
        Raw = 0x00,
        Calculated = 0x01,
        Interpolated = 0x02,
        DataSourceMask = 0x03,
        Partial = 0x04,
        ExtraData = 0x08,
        MultipleValues = 0x10
    }

    [Flags]
    public enum DiagnosticsMasks
    {
        None = 0,
        ServiceSymbolicId = 1,
        ServiceLocalizedText = 2,
        ServiceAdditionalInfo = 4,
        ServiceInnerStatusCode = 8,
        ServiceInnerDiagnostics = 16,
        ServiceSymbolicIdAndText = 3,
        ServiceNoInnerStatus = 15,
        ServiceAll = 31,
        OperationSymbolicId = 32,
        OperationLocalizedText = 64,
        OperationAdditionalInfo = 128,
        OperationInnerStatusCode = 256,
        OperationInnerDiagnostics = 512,
        OperationSymbolicIdAndText = 96,
        OperationAll = 992,
        SymbolicIdAndText = 99,
        All = 1023
    }
}
