namespace LANDALIA.Profinet.Network.DceRpc
{
    public enum DceRpcErrorCode : uint
    {
        /// <summary>
        /// No error.
        /// </summary>
        NoError = 0,

        OutOfMemory = 0x1C00001B
    }
}
