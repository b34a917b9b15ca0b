// Stand-in for the OPC UA SDK (NormeTra.UaBase): structures and small enums of the specification (Part 3, 5, 8); the
// structures of the robotics types (rational number, 3D vector and frame) name their fields as data members, which the
// project exposes as child variables.
using System;
using System.Runtime.Serialization;

namespace NormeTra.UaBase
{
    public enum ServerState
    {
        Running = 0,
        Failed = 1,
        NoConfiguration = 2,
        Suspended = 3,
        Shutdown = 4,
        Test = 5,
        CommunicationFault = 6,
        Unknown = 7
    }

    public class EUInformation : IEncodeable, ICloneable
    {
        public string NamespaceUri { get; set; }
        public int UnitId { get; set; }
        public LocalizedText DisplayName { get; set; }
        public LocalizedText Description { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.EUInformation;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.EUInformation_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.EUInformation_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("NamespaceUri", NamespaceUri);
            encoder.WriteInt32("UnitId", UnitId);
            encoder.WriteLocalizedText("DisplayName", DisplayName);
            encoder.WriteLocalizedText("Description", Description);
        }

        public virtual void Decode(IDecoder decoder)
        {
            NamespaceUri = decoder.ReadString("NamespaceUri");
            UnitId = decoder.ReadInt32("UnitId");
            DisplayName = decoder.ReadLocalizedText("DisplayName");
            Description = decoder.ReadLocalizedText("Description");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class Range : IEncodeable, ICloneable
    {
        public double Low { get; set; }
        public double High { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.Range;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.Range_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.Range_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteDouble("Low", Low);
            encoder.WriteDouble("High", High);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Low = decoder.ReadDouble("Low");
            High = decoder.ReadDouble("High");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class RationalNumber : IEncodeable, ICloneable
    {
        [DataMember(Name = "Numerator", IsRequired = false, Order = 1)]
        public int Numerator { get; set; }
        [DataMember(Name = "Denominator", IsRequired = false, Order = 2)]
        public uint Denominator { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.RationalNumber;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.RationalNumber_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.RationalNumber_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteInt32("Numerator", Numerator);
            encoder.WriteUInt32("Denominator", Denominator);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Numerator = decoder.ReadInt32("Numerator");
            Denominator = decoder.ReadUInt32("Denominator");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ThreeDVector : IEncodeable, ICloneable
    {
        [DataMember(Name = "X", IsRequired = false, Order = 1)]
        public double X { get; set; }
        [DataMember(Name = "Y", IsRequired = false, Order = 2)]
        public double Y { get; set; }
        [DataMember(Name = "Z", IsRequired = false, Order = 3)]
        public double Z { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ThreeDVector;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ThreeDVector_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ThreeDVector_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteDouble("X", X);
            encoder.WriteDouble("Y", Y);
            encoder.WriteDouble("Z", Z);
        }

        public virtual void Decode(IDecoder decoder)
        {
            X = decoder.ReadDouble("X");
            Y = decoder.ReadDouble("Y");
            Z = decoder.ReadDouble("Z");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ThreeDCartesianCoordinates : IEncodeable, ICloneable
    {
        [DataMember(Name = "X", IsRequired = false, Order = 1)]
        public double X { get; set; }
        [DataMember(Name = "Y", IsRequired = false, Order = 2)]
        public double Y { get; set; }
        [DataMember(Name = "Z", IsRequired = false, Order = 3)]
        public double Z { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ThreeDCartesianCoordinates;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ThreeDCartesianCoordinates_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ThreeDCartesianCoordinates_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteDouble("X", X);
            encoder.WriteDouble("Y", Y);
            encoder.WriteDouble("Z", Z);
        }

        public virtual void Decode(IDecoder decoder)
        {
            X = decoder.ReadDouble("X");
            Y = decoder.ReadDouble("Y");
            Z = decoder.ReadDouble("Z");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ThreeDOrientation : IEncodeable, ICloneable
    {
        [DataMember(Name = "A", IsRequired = false, Order = 1)]
        public double A { get; set; }
        [DataMember(Name = "B", IsRequired = false, Order = 2)]
        public double B { get; set; }
        [DataMember(Name = "C", IsRequired = false, Order = 3)]
        public double C { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ThreeDOrientation;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ThreeDOrientation_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ThreeDOrientation_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteDouble("A", A);
            encoder.WriteDouble("B", B);
            encoder.WriteDouble("C", C);
        }

        public virtual void Decode(IDecoder decoder)
        {
            A = decoder.ReadDouble("A");
            B = decoder.ReadDouble("B");
            C = decoder.ReadDouble("C");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class ThreeDFrame : IEncodeable, ICloneable
    {
        public ThreeDFrame()
        {
            CartesianCoordinates = new ThreeDCartesianCoordinates();
            Orientation = new ThreeDOrientation();
        }

        [DataMember(Name = "CartesianCoordinates", IsRequired = false, Order = 1)]
        public ThreeDCartesianCoordinates CartesianCoordinates { get; set; }
        [DataMember(Name = "Orientation", IsRequired = false, Order = 2)]
        public ThreeDOrientation Orientation { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.ThreeDFrame;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.ThreeDFrame_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.ThreeDFrame_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteEncodeable("CartesianCoordinates", CartesianCoordinates, typeof(ThreeDCartesianCoordinates));
            encoder.WriteEncodeable("Orientation", Orientation, typeof(ThreeDOrientation));
        }

        public virtual void Decode(IDecoder decoder)
        {
            CartesianCoordinates = (ThreeDCartesianCoordinates)decoder.ReadEncodeable("CartesianCoordinates", typeof(ThreeDCartesianCoordinates));
            Orientation = (ThreeDOrientation)decoder.ReadEncodeable("Orientation", typeof(ThreeDOrientation));
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class TimeZoneDataType : IEncodeable, ICloneable
    {
        public short Offset { get; set; }
        public bool DaylightSavingInOffset { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.TimeZoneDataType;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.TimeZoneDataType_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.TimeZoneDataType_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteInt16("Offset", Offset);
            encoder.WriteBoolean("DaylightSavingInOffset", DaylightSavingInOffset);
        }

        public virtual void Decode(IDecoder decoder)
        {
            Offset = decoder.ReadInt16("Offset");
            DaylightSavingInOffset = decoder.ReadBoolean("DaylightSavingInOffset");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }

    public class BuildInfo : IEncodeable, ICloneable
    {
        public string ProductUri { get; set; }
        public string ManufacturerName { get; set; }
        public string ProductName { get; set; }
        public string SoftwareVersion { get; set; }
        public string BuildNumber { get; set; }
        public DateTime BuildDate { get; set; }

        public virtual ExpandedNodeId TypeId => DataTypeIds.BuildInfo;
        public virtual ExpandedNodeId BinaryEncodingId => ObjectIds.BuildInfo_Encoding_DefaultBinary;
        public virtual ExpandedNodeId XmlEncodingId => ObjectIds.BuildInfo_Encoding_DefaultXml;

        public virtual void Encode(IEncoder encoder)
        {
            encoder.WriteString("ProductUri", ProductUri);
            encoder.WriteString("ManufacturerName", ManufacturerName);
            encoder.WriteString("ProductName", ProductName);
            encoder.WriteString("SoftwareVersion", SoftwareVersion);
            encoder.WriteString("BuildNumber", BuildNumber);
            encoder.WriteDateTime("BuildDate", BuildDate);
        }

        public virtual void Decode(IDecoder decoder)
        {
            ProductUri = decoder.ReadString("ProductUri");
            ManufacturerName = decoder.ReadString("ManufacturerName");
            ProductName = decoder.ReadString("ProductName");
            SoftwareVersion = decoder.ReadString("SoftwareVersion");
            BuildNumber = decoder.ReadString("BuildNumber");
            BuildDate = decoder.ReadDateTime("BuildDate");
        }

        public virtual bool IsEqual(IEncodeable encodeable) => EncodeableHelper.IsEqual(this, encodeable);

        public virtual object Clone() => EncodeableHelper.Clone(MemberwiseClone());
    }
}
