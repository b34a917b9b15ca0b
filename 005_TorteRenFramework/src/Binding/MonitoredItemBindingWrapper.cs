/*
 * Groups the monitored item handle, the requested read target, the change callback, the monitoring
 * mode and the sampling interval into one mutable record. Every property can be replaced after
 * construction.
 */
using System;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Binding
{
    public class MonitoredItemBindingWrapper
    {
        public MonitoredItemBindingWrapper(MonitoredItemHandle itemHandle, ReadValueId itemToMonitor, DataChangeEventHandler callback, MonitoringMode monitoringMode, TimeSpan samplingInterval)
        {
            ItemHandle = itemHandle;
            ItemToMonitor = itemToMonitor;
            Callback = callback;
            MonitoringMode = monitoringMode;
            SamplingInterval = samplingInterval;
        }

        public DataChangeEventHandler Callback { get; set; }
        /// <summary>
        /// Derived from ItemHandle on every access, so replacing the handle changes the Id.
        /// </summary>
        public uint Id => ItemHandle.MonitoredItemId;
        public MonitoredItemHandle ItemHandle { get; set; }
        public ReadValueId ItemToMonitor { get; set; }
        public MonitoringMode MonitoringMode { get; set; }
        public TimeSpan SamplingInterval { get; set; }
    }
}
