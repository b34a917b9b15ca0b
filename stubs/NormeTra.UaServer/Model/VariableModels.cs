// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the namespace-0 variable models (analog items, 3D frames and vectors, rational numbers, selection lists).
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    [UaTypeDefinition(NodeId = 2365, NamespaceUri = Namespaces.OpcUa)]
    public class DataItemModel<T> : BaseDataVariableModel
    {
        public DataItemModel() : this(null)
        {
        }

        public DataItemModel(DataItemModel<T> template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                Definition = template.Definition;
                ValuePrecision = template.ValuePrecision;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new T Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public string Definition { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double ValuePrecision { get; set; }
    }

    [UaTypeDefinition(NodeId = 17497, NamespaceUri = Namespaces.OpcUa)]
    public class AnalogUnitModel<T> : DataItemModel<T>
    {
        public AnalogUnitModel() : this(null)
        {
        }

        public AnalogUnitModel(AnalogUnitModel<T> template) : base(template)
        {
            if (template != null)
            {
                EngineeringUnits = template.EngineeringUnits;
                EURange = template.EURange;
                InstrumentRange = template.InstrumentRange;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public EUInformation EngineeringUnits { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public Range EURange { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public Range InstrumentRange { get; set; }
    }

    [UaTypeDefinition(NodeId = 2368, NamespaceUri = Namespaces.OpcUa)]
    public class AnalogItemModel<T> : DataItemModel<T>
    {
        public AnalogItemModel() : this(null)
        {
        }

        public AnalogItemModel(AnalogItemModel<T> template) : base(template)
        {
            if (template != null)
            {
                EngineeringUnits = template.EngineeringUnits;
                EURange = template.EURange;
                InstrumentRange = template.InstrumentRange;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public EUInformation EngineeringUnits { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public Range EURange { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public Range InstrumentRange { get; set; }
    }

    [UaTypeDefinition(NodeId = 16309, NamespaceUri = Namespaces.OpcUa)]
    public class SelectionListModel<T> : BaseDataVariableModel
    {
        public SelectionListModel() : this(null)
        {
        }

        public SelectionListModel(SelectionListModel<T> template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                Selections = (Variant[])template.Selections?.Clone();
                SelectionDescriptions = (LocalizedText[])template.SelectionDescriptions?.Clone();
                RestrictToList = template.RestrictToList;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new T Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public Variant[] Selections { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public LocalizedText[] SelectionDescriptions { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public bool RestrictToList { get; set; }
    }

    [UaTypeDefinition(NodeId = 17709, NamespaceUri = Namespaces.OpcUa)]
    public class RationalNumberModel : BaseDataVariableModel
    {
        public RationalNumberModel() : this(null)
        {
        }

        public RationalNumberModel(RationalNumberModel template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                Numerator = template.Numerator;
                Denominator = template.Denominator;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new RationalNumber Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public int Numerator { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public uint Denominator { get; set; }
    }

    [UaTypeDefinition(NodeId = 17716, NamespaceUri = Namespaces.OpcUa)]
    public class ThreeDVectorModel : BaseDataVariableModel
    {
        public ThreeDVectorModel() : this(null)
        {
        }

        public ThreeDVectorModel(ThreeDVectorModel template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                X = template.X;
                Y = template.Y;
                Z = template.Z;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new ThreeDVector Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double X { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double Y { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double Z { get; set; }
    }

    [UaTypeDefinition(NodeId = 18774, NamespaceUri = Namespaces.OpcUa)]
    public class ThreeDCartesianCoordinatesModel : BaseDataVariableModel
    {
        public ThreeDCartesianCoordinatesModel() : this(null)
        {
        }

        public ThreeDCartesianCoordinatesModel(ThreeDCartesianCoordinatesModel template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                X = template.X;
                Y = template.Y;
                Z = template.Z;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new ThreeDCartesianCoordinates Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double X { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double Y { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double Z { get; set; }
    }

    [UaTypeDefinition(NodeId = 18781, NamespaceUri = Namespaces.OpcUa)]
    public class ThreeDOrientationModel : BaseDataVariableModel
    {
        public ThreeDOrientationModel() : this(null)
        {
        }

        public ThreeDOrientationModel(ThreeDOrientationModel template) : base(template)
        {
            if (template != null)
            {
                Value = template.Value;
                A = template.A;
                B = template.B;
                C = template.C;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new ThreeDOrientation Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double A { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double B { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public double C { get; set; }
    }

    [UaTypeDefinition(NodeId = 18791, NamespaceUri = Namespaces.OpcUa)]
    public class ThreeDFrameModel : BaseDataVariableModel
    {
        public ThreeDFrameModel() : this(null)
        {
        }

        public ThreeDFrameModel(ThreeDFrameModel template) : base(template)
        {
            CartesianCoordinates = new ThreeDCartesianCoordinatesModel(template?.CartesianCoordinates);
            Orientation = new ThreeDOrientationModel(template?.Orientation);
            if (template != null)
            {
                Value = template.Value;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa, IsValue = true)]
        public new ThreeDFrame Value { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ThreeDCartesianCoordinatesModel CartesianCoordinates { get; set; }

        [UaInstanceDeclaration(NamespaceUri = Namespaces.OpcUa)]
        public ThreeDOrientationModel Orientation { get; set; }
    }
}
