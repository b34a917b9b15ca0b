using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components
{
    /// <summary>
    /// Interface wrapper of MonitoredItemContainer in order to achieve loose coupling wherever it's needed 
    /// </summary>
    public interface ISamplingManager
    {
        void ModifyMonitoring(MonitoredItemHandle handle, MonitoredItemModifyRequest request);
        uint SetMonitoringMode(MonitoredItemHandle handle, MonitoringMode monitoringMode);
        /// <summary>
        /// The callback given here receives the data changes for this handle until StopMonitoring
        /// is called for the same handle.
        /// </summary>
        void StartMonitoring(MonitoredItemHandle handle, MonitoredItemCreateRequest request, DataChangeEventHandler callback);
        void StopMonitoring(MonitoredItemHandle handle);
    }
}
