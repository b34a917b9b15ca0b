/*
 * Contract for a variable bound to a data source: it converts values between source and server
 * form and handles the monitored-item lifecycle, with each monitoring call reporting its outcome
 * as a status code.
 */
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Binding
{
    public interface IVariableAccess : IVariableInfo
    {
        /// <summary>
        /// Selects how updates reach the node; see the names in UpdateType.
        /// </summary>
        UpdateType UpdateType { get; }
        DataSourceValue ConvertFromSource(DataSourceValue sourceValue);
        DataValue ConvertToSource(DataValue value);
        DataSourceValue GetValueFromSource(DataSourceValue sourceValue);
        DataValue GetValueFromSource(DataValue sourceValue);

        StatusCode ModifyMonitoring(MonitoredItemHandle itemHandle, MonitoredItemModifyRequest settings);
        StatusCode SetMonitoringMode(MonitoredItemHandle itemHandle, MonitoringMode monitoringMode);
        StatusCode StartMonitoring(MonitoredItemHandle itemHandle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback);
        StatusCode StopMonitoring(MonitoredItemHandle itemHandle);
    }
}
