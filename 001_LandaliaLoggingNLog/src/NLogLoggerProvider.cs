/*
 * Hands out NLogLogger wrappers around loggers taken from NLog's LogManager, named by a category
 * string or by a type's full name.
 */
using System;

namespace Landalia.Logging.NLog
{
    public class NLogLoggerProvider : ILoggerProvider
    {
        #region ILoggerProvider members
        
        public ILogger GetLogger(string categoryName)
        {
            return new NLogLogger(global::NLog.LogManager.GetLogger(categoryName));
        }

        public ILogger GetLogger(Type type)
        {
            return new NLogLogger(global::NLog.LogManager.GetLogger(type.FullName));
        }

        /// <summary>
        /// The provider holds no fields, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
