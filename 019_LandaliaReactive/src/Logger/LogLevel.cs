namespace Landalia.Reactive.Logger
{
    /// <summary>
    /// Severity of an Rx log entry, ordered from nothing to most detailed: an entry is written
    /// when its level is at or below the logger's Level.
    /// </summary>
    public enum LogLevel
    {
        None,
        Fatal,
        Error,
        Warn,
        Info,
        Trace,
        Verbose,
        Debug
    }
}
