// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the enumerations of the client API.
namespace NormeTra.UaClient
{
    public enum ServerConnectionStatus
    {
        Disconnected,
        Connecting,
        Connected,
        ConnectionWarningWatchdogTimeout,
        ConnectionErrorClientReconnect,
        ServerShutdownInProgress,
        ServerShutdown,
        SessionAutomaticallyRecreated,
        LicenseExpired
    }

    public enum SubscriptionConnectionStatus
    {
        Created,
        Deleted,
        Transferred,
        WarningKeepAliveLate,
        Error
    }

    public enum SecuritySelection
    {
        None,
        BestAvailable
    }

    public enum RetryInitialConnect
    {
        No,
        Yes
    }

    public enum SubscriptionCleanupPolicy
    {
        Delete,
        Keep
    }
}
