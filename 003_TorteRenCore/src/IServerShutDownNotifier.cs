/*
 * Declares a single event that signals the server is shutting down.
 */
using System;

namespace TorteRen.Core
{
    public interface IServerShutDownNotifier
    {
        #region Public Events

        event EventHandler ServerShuttingDown;

        #endregion
    }
}
