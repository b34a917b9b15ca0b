/*
 * Ushort channel error codes in three bands: general codes 0x0000 through 0x001F, a
 * functional-safety band 0x0040 through 0x004F, and a band of mismatch codes starting at 0x8000.
 * The gaps between bands have no member, nor do 0x8006 and 0x800C inside the last band. Casting
 * such a number gives an unnamed value, which Enum.IsDefined rejects and ToString prints as
 * digits.
 */
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public enum ChannelErrorType : ushort
    {
        /// <summary>
        /// Reserved is zero, so an uninitialised ChannelErrorType reads as Reserved. Reserved1 to
        /// Reserved4 fill 0x000b through 0x000e.
        /// </summary>
        Reserved = 0x0000,
        ShortCircuit = 0x0001,
        UnderVoltage = 0x0002,
        OverVoltage = 0x0003,
        Overload = 0x0004,
        Overtemperature = 0x0005,
        LineBreak = 0x0006,
        UpperLimitValueExceeded = 0x0007,
        LowerLimitValueExceeded = 0x0008,
        Error = 0x0009,
        SimulationActive = 0x000a,
        Reserved1 = 0x000b,
        Reserved2 = 0x000c,
        Reserved3 = 0x000d,
        Reserved4 = 0x000e,
        ParameterMissing = 0x000f,
        ParameterizationFault = 0x0010,
        PowerSupplyFault = 0x0011,
        FuseBlown = 0x0012,
        CommunicationFault = 0x0013,
        GroundFault = 0x0014,
        ReferencePointLost = 0x0015,
        ProcessEventLost = 0x0016,
        ThresholdWarning = 0x0017,
        OutputDisabled = 0x0018,
        FunctionalSafetyEvent = 0x0019,
        ExternalFault = 0x001a,
        ManufacturerSpecific1 = 0x001b,
        ManufacturerSpecific2 = 0x001c,
        ManufacturerSpecific3 = 0x001d,
        ManufacturerSpecific4 = 0x001e,
        TemporaryFault = 0x001f,

        /// <summary>
        /// FunctionalSafety0 to FunctionalSafety15 map one-to-one onto 0x0040 to 0x004F, so
        /// FunctionalSafetyN equals 0x0040 + N; for example, N = 12 gives 0x004c.
        /// </summary>
        FunctionalSafety0 = 0x0040,
        FunctionalSafety1 = 0x0041,
        FunctionalSafety2 = 0x0042,
        FunctionalSafety3 = 0x0043,
        FunctionalSafety4 = 0x0044,
        FunctionalSafety5 = 0x0045,
        FunctionalSafety6 = 0x0046,
        FunctionalSafety7 = 0x0047,
        FunctionalSafety8 = 0x0048,
        FunctionalSafety9 = 0x0049,
        FunctionalSafety10 = 0x004a,
        FunctionalSafety11 = 0x004b,
        FunctionalSafety12 = 0x004c,
        FunctionalSafety13 = 0x004d,
        FunctionalSafety14 = 0x004e,
        FunctionalSafety15 = 0x004f,

        /// <summary>
        /// Every code from here down has the top bit 0x8000 set.
        /// </summary>
        DataTransmissionImpossible = 0x8000,
        RemoteMismatch = 0x8001,
        MediaRedundancyMismatch = 0x8002,
        SyncMismatch = 0x8003,
        IsochronousModeMismatch = 0x8004,
        MulticastCrMismatch = 0x8005,
        FiberOpticMismatch = 0x8007,
        NetworkComponentFunctionMismatch = 0x8008,
        TimeMismatch = 0x8009,
        DynamicFramePackingFunctionMismatch = 0x800a,
        MediaRedundancyWithPlannedDuplicationMismatch = 0x800b,
        MultipleInterfaceMismatch = 0x800d
    }
}
