/*
 * Holds the list types carried in the type byte of a list request.
 */
namespace TorteRen.ProConOS.Serializer.Protocols
{
    public enum ListTypeDefinition : byte
    {
        DEF_VARSTAT_LIST = 0x01,
        VAL_VARSTAT_LIST = 0x02,
        OVERWR_LIS = 0x03
    }
}
