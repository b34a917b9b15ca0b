/*
 * Ushort identifiers from 0x8000 upward, grouped by high byte: 0x80 covers the channel diagnosis
 * and Multiple members, 0x81 is Maintenance, 0x82 holds UploadAndRetrieval and iParameter, and
 * 0x83 is SequenceOfEvents.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum UserStructureIdentifier : ushort
    {
        ChannelDiagnosis = 0x8000,
        Multiple = 0x8001,
        ExtChannelDiagnosis = 0x8002,
        QualifiedChannelDiagnosis = 0x8003,
        Maintenance = 0x8100,
        UploadAndRetrieval = 0x8200,
        iParameter = 0x8201,
        SequenceOfEvents = 0x8300
    }
}
