/*
 * Holds the settings of one monitored item: the variable binding it reads, the callback that
 * receives its data changes, and its encoding, index range, trigger, handle, mode and sampling
 * interval. Binding, Callback, DataEncoding and IndexRange are fixed at construction, and the
 * others can be changed afterwards.
 */
using System;
using TorteRen.Framework.Binding;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Implementation
{
    public class MonitoredItemWrapper
    {
        public MonitoredItemWrapper(IVariableAccess binding, DataChangeEventHandler callback, QualifiedName dataEncoding, string indexRange, DataChangeTrigger dataChangeTrigger, MonitoredItemHandle itemHandle, MonitoringMode monitoringMode, TimeSpan samplingInterval)
        {
            this.Binding = binding;
            this.Callback = callback;
            this.DataChangeTrigger = dataChangeTrigger;
            this.DataEncoding = dataEncoding;
            this.IndexRange = indexRange;
            this.ItemHandle = itemHandle;
            this.MonitoringMode = monitoringMode;
            this.SamplingInterval = samplingInterval;
        }

        public IVariableAccess Binding { get; }
        public DataChangeEventHandler Callback { get; }
        public DataChangeTrigger DataChangeTrigger { get; set; }
        public QualifiedName DataEncoding { get; }
        public string IndexRange { get; }
        public MonitoredItemHandle ItemHandle { get; set; }
        /// <summary>
        /// The constructor does not set LastSampleTime or NextSampleTime, so both start at 0 until
        /// other code assigns them.
        /// </summary>
        public long LastSampleTime { get; set; }
        public MonitoringMode MonitoringMode { get; set; }
        public long NextSampleTime { get; set; }
        public TimeSpan SamplingInterval { get; set; }
    }
}
