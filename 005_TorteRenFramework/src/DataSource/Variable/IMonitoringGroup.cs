using TorteRen.Framework.Binding;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.DataSource.Variable
{
    /// <summary>
    /// Groups the monitored items of one variable source profile and routes their monitoring
    /// requests.
    /// </summary>
    public interface IMonitoringGroup
    {
        #region Public Properties

        VariableSourceProfile Profile { get; }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Modifies the monitoring.
        /// </summary>
        /// <param name="variableAccess">The variable access.</param>
        /// <param name="handle">The itemHandle.</param>
        /// <param name="request">The settings.</param>
        /// <returns></returns>
        bool ModifyMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoredItemModifyRequest request);

        /// <summary>
        ///     Sets the monitoring mode.
        /// </summary>
        /// <param name="variableAccess">The variable access.</param>
        /// <param name="handle">The itemHandle.</param>
        /// <param name="monitoringMode">The monitoring mode.</param>
        /// <returns></returns>
        bool SetMonitoringMode(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoringMode monitoringMode);

        /// <summary>
        ///     Shutdowns this instance.
        /// </summary>
        void Shutdown();

        /// <summary>
        ///     Starts the monitoring.
        /// </summary>
        /// <param name="variableAccess">The variable access.</param>
        /// <param name="handle">The itemHandle.</param>
        /// <param name="request">The settings.</param>
        /// <param name="callback">The callback.</param>
        void StartMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle, MonitoredItemCreateRequest request, DataChangeEventHandler callback);

        /// <summary>
        ///     Stops the monitoring.
        /// </summary>
        /// <param name="variableAccess">The variable access.</param>
        /// <param name="handle">The itemHandle.</param>
        /// <returns></returns>
        bool StopMonitoring(IVariableAccess variableAccess, MonitoredItemHandle handle);

        #endregion
    }
}
