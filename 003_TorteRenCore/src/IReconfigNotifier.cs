/*
 * Exposes a settable ServerManager together with two events, one raised when reconfiguration
 * starts and one when it ends.
 */
using System;
using NormeTra.UaServer;

namespace TorteRen.Core
{
    public interface IReconfigNotifier
    {
        #region Properties

        ServerManager ServerManager { get; set; }

        #endregion

        #region Public Events

        event EventHandler ReconfigEnd;

        event EventHandler ReconfigStart;

        #endregion
    }
}
