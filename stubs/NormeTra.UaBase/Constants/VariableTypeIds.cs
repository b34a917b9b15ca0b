// Stand-in for the OPC UA SDK (NormeTra.UaBase): variable type NodeIds of namespace 0, numbers from the OPC UA specification.
namespace NormeTra.UaBase
{
    /// <summary>
    /// Only the listed variable types of namespace 0, while the SDK's VariableTypeIds names every
    /// standard one.
    /// </summary>
    public static class VariableTypeIds
    {
        public static readonly NodeId AnalogItemType = new NodeId(2368u, 0);
        public static readonly NodeId AnalogUnitRangeType = new NodeId(17570u, 0);
        public static readonly NodeId AnalogUnitType = new NodeId(17497u, 0);
        public static readonly NodeId BaseAnalogType = new NodeId(15318u, 0);
        public static readonly NodeId BaseDataVariableType = new NodeId(63u, 0);
        public static readonly NodeId BaseVariableType = new NodeId(62u, 0);
        public static readonly NodeId BuildInfoType = new NodeId(3051u, 0);
        public static readonly NodeId DataTypeDictionaryType = new NodeId(72u, 0);
        public static readonly NodeId FiniteTransitionVariableType = new NodeId(2767u, 0);
        public static readonly NodeId PropertyType = new NodeId(68u, 0);
        public static readonly NodeId RationalNumberType = new NodeId(17709u, 0);
        public static readonly NodeId ThreeDCartesianCoordinatesType = new NodeId(18774u, 0);
        public static readonly NodeId ThreeDFrameType = new NodeId(18791u, 0);
        public static readonly NodeId ThreeDOrientationType = new NodeId(18781u, 0);
        public static readonly NodeId ThreeDVectorType = new NodeId(17716u, 0);
    }
}
