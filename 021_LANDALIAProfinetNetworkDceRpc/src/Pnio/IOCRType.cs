namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Starts at 1, so the default value 0 matches no member.
    /// </summary>
    public enum IOCRType : ushort
    {
        InputCR = 1,
        OutputCR,
        MulticastProviderCR,
        MulticastConsumerCR
    }
}
