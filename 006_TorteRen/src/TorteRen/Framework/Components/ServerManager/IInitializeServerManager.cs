using System.Collections.Generic;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.ServerManager
{
    /// <summary>
    /// Interface of the initial server manager.
    /// </summary>
    public interface IInitializeServerManager
    {
        /// <summary>
        /// Property of if node manager is ready for initialization or not.
        /// </summary>
        bool IsInitialized { get; }
        /// <summary>
        /// Get all node manager for interactions.
        /// </summary>
        IList<INodeManager> NodeManagers { get; }
        /// <summary>
        /// Sets a the list of node managers for other components in order to communicate
        /// with them.
        /// </summary>
        /// <param name="nodeManagers">The node managers.</param>
        void InitializeNodeManagers(IList<INodeManager> nodeManagers);
    }
}
