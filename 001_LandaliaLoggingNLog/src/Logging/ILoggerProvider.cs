// Landalia.Logging core: hands out loggers by category name or by type.
using System;

namespace Landalia.Logging
{
    public interface ILoggerProvider : IDisposable
    {
        ILogger GetLogger(string categoryName);

        ILogger GetLogger(Type type);
    }
}
