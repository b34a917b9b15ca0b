// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the status codes the server side returns that the project itself never names (numbers of the OPC UA specification).
namespace NormeTra.UaServer
{
    internal static class ServerStatusCodes
    {
        public const uint BadSessionNotActivated = 0x80270000;
        public const uint BadTimestampsToReturnInvalid = 0x802B0000;
        public const uint BadDataEncodingUnsupported = 0x80390000;
        public const uint BadMonitoredItemFilterUnsupported = 0x80440000;
        public const uint BadFilterNotAllowed = 0x80450000;
        public const uint BadContentFilterInvalid = 0x80480000;
        public const uint BadReferenceTypeIdInvalid = 0x804C0000;
        public const uint BadParentNodeIdInvalid = 0x805B0000;
        public const uint BadNodeIdRejected = 0x805D0000;
        public const uint BadSourceNodeIdInvalid = 0x80640000;
        public const uint BadMaxAgeInvalid = 0x80700000;
        public const uint BadConditionAlreadyDisabled = 0x80980000;
        public const uint BadConditionAlreadyEnabled = 0x80CC0000;
        public const uint BadNotExecutable = 0x81110000;
    }
}
