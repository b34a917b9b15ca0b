// Landalia.Logging core: the application's logger factory, to which logging back ends add their providers.
namespace Landalia.Logging
{
    public interface ILoggerFactory
    {
        void AddProvider(ILoggerProvider provider);
    }
}
