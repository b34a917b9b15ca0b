using System.Collections.Generic;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// <para>This interface enables a component to provide add information as structure provider to any node manager.</para>
    /// <para>
    ///     Add your structure providers to the StructureProviders list.
    ///     This list can be filled before or after initialization of <see cref="TorteRen.Framework.Components.ServerManager.IInitializeServerManager"/>.
    ///     StructureProviders with missing nodeFilter or missing source profile will not be added to the monitored items.
    /// </para>
    /// </summary>
    public interface IInitializeNodeManager
    {
        /// <summary>
        /// If Initialized then the structure provider of the components will be added to the monitored items.
        /// In design time the components will be initialized immediately.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// The structure providers of the components.
        /// </summary>
        IList<IStructureProvider> StructureProviders { get; }

        /// <summary>
        /// This method will set all structure providers in a list and mark the components as initialized.
        /// Null providers will be ignored.
        /// </summary>
        /// <param name="providers">All structure providers of the component.</param>
        void AddStructureProviders(IList<IStructureProvider> providers);
    }
}
