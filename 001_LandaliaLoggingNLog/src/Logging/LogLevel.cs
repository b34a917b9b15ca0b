// Landalia.Logging core: the levels a logger writes at, from the most to the least severe.
namespace Landalia.Logging
{
    public enum LogLevel
    {
        Off,
        Fatal,
        Error,
        Warn,
        Info,
        Debug,
        Trace
    }
}
