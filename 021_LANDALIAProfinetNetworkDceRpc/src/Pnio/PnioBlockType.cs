/*
 * Ushort PNIO block type codes, marked [Flags] so that Response (0x8000) can be ORed onto a
 * request code. Each member with 0x8000 set is Response ORed with another member. For example,
 * ArBlockRes 0x8101 is Response | ARBlockReq 0x0101, and IODBlockResHeader 0x8110 is Response |
 * IODBlockReqHeader 0x0110.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    [Flags]
    public enum PnioBlockType : ushort
    {
        /// <summary>
        /// Testing (value &amp; Response) != 0 picks out the response codes. Clearing that bit, as
        /// in 0x8104 &amp; ~0x8000 = 0x0104, turns ModuleDiffBlock into ExpectedSubmoduleBlockReq.
        /// </summary>
        Response = 0x8000,
        IODReadReqHeader = 0x0009,
        DiagnosisData = 0x0010,
        RealIdentificationData = 0x0013,
        SubstituteValue = 0x0014,
        RecordInputDataObjectElement = 0x0015,
        RecordOutputDataObjectElement = 0x0016,
        ArData = 0x0018,
        LogData = 0x0019,
        IM0 = 0x0020,
        IM1 = 0x0021,
        IM2 = 0x0022,
        IM3 = 0x0023,
        IM4 = 0x0024,
        IM5 = 0x0025,
        IM5Data = 0x0034,
        AssetManagementFullInformation = 0x0036,
        AssetManagementOnlyHardwareInformation = 0x0037,
        AssetManagementOnlyFirmwareInformation = 0x0038,
        ARBlockReq = 0x0101,
        CRBlockReq = 0x0102,
        AlarmCRBlockReq = 0x0103,
        ExpectedSubmoduleBlockReq = 0x0104,
        IODBlockReqHeader = 0x0110,
        Release = 0x0114,
        PDPortDataCheck = 0x0200,
        CheckPeer = 0x020a,
        PDPortDataReal = 0x020f,
        PDInterfaceMrpDataAdjust = 0x0211,
        PDInterfaceMrpDataReal = 0x0212,
        PDInterfaceMrpDataCheck = 0x0213,
        PDPortMrpDataReal = 0x0215,
        MediaRedundancyManagerParameters = 0x0216,
        MediaRedundancyRingState = 0x0219,
        PDPortFODataReal = 0x0220,
        FiberOpticDiagnosisInfo = 0x0228,
        PDInterfaceDataReal = 0x0240,
        PDInterfaceAdjust = 0x0250,
        MultipleBlockHeader = 0x0400,
        FSHelloBlock = 0x0600,
        FSParameterBlock = 0x0601,
        FastStartUpBlock = 0x0602,
        PDInterfaceFSUDataAdjust = 0x0608,
        ARFSUDataAdjust = 0x0609,
        /// <summary>
        /// IOReadResHeader 0x8009 is Response | IODReadReqHeader 0x0009.
        /// </summary>
        IOReadResHeader = 0x8009,
        ArBlockRes = 0x8101,
        IODBlockResHeader = 0x8110,
        ModuleDiffBlock = 0x8104
    }
}
