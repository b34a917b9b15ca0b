// Stand-in for the OPC UA SDK (NormeTra.UaBase): FilterOperator enumeration of the OPC UA specification.
namespace NormeTra.UaBase
{
    public enum FilterOperator
    {
        Or = 11,
        OfType = 14
    }
}
