// Stand-in for the OPC UA DI companion model (OpcFoundation.UaDi): the DI enumerations the tree uses (values from the DI nodeset).
namespace OpcFoundation.UaDi
{
    public enum DeviceHealthEnumeration
    {
        NORMAL = 0,
        FAILURE = 1,
        CHECK_FUNCTION = 2,
        OFF_SPEC = 3,
        MAINTENANCE_REQUIRED = 4
    }
}
