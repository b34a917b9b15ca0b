/*
 * Routes the server's monitored-item requests to the monitoring group that serves the item's data
 * source. Each handle carries the variable binding in its node's UserData, and the binding's
 * Profile selects the group from a dictionary filled once in the constructor. Lookups run under
 * lockGroups, and Dispose shuts down every registered group.
 */
using System.Collections.Generic;
using System.Linq;
using TorteRen.Core.Trace;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Implementation
{
    using JetBrains.Annotations;

    [UsedImplicitly]
    public class TelbeliaSamplingManager : ISamplingManager
    {
        private readonly object lockGroups = new object();
        /// <summary>
        /// Keyed by profile with one group per profile. It is filled in the constructor and never
        /// changed by the methods here.
        /// </summary>
        private readonly IDictionary<SourceProfile, IMonitoringGroup> monitoringGroups;

        public TelbeliaSamplingManager(
            IEnumerable<IVariableSource> dataSources,
            IEnumerable<IMonitoringGroup> otherGroups)
        {
            // Groups from the data sources are keyed by their profile cast to SourceProfile.
            // ToDictionary throws if two sources share a profile.
            this.monitoringGroups = dataSources
                .Select(source => source.MonitoringGroup)
                .ToDictionary(
                    monitoringGroup => (SourceProfile)monitoringGroup.Profile,
                    monitoringGroup => monitoringGroup);

            foreach (var group in otherGroups)
            {
                // Extra groups are added only for profiles not yet present. A duplicate keeps the
                // first group and is only logged.
                if (!this.monitoringGroups.ContainsKey(group.Profile))
                {
                    this.monitoringGroups.Add(group.Profile, group);
                }
                else
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"The monitoring group for {group.Profile.DisplayName} is already registered!");
                }
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            this.Shutdown();
        }

        /// <inheritdoc />
        public void ModifyMonitoring(
            MonitoredItemHandle handle,
            MonitoredItemModifyRequest request)
        {
            lock (this.lockGroups)
            {
                // A handle without a binding, or one with an unknown profile, is ignored silently.
                // The group's ModifyMonitoring runs while lockGroups is held.
                if (handle.NodeHandle.UserData is IVariableAccess binding &&
                    this.monitoringGroups.TryGetValue(binding.Profile, out var monitoringGroup))
                {
                    monitoringGroup.ModifyMonitoring(binding, handle, request);
                }
            }
        }

        /// <inheritdoc />
        public uint SetMonitoringMode(
            MonitoredItemHandle handle,
            MonitoringMode monitoringMode)
        {
            // SetMonitoringMode is the only request here that answers with a status code. An
            // invalid handle is logged before that code is returned.
            if (!(handle.NodeHandle.UserData is IVariableAccess binding))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Invalid MonitoredItemHandle {handle}!");
                // Error: StatusCodes.BadMonitoredItemIdInvalid_HexValue;
                return 0x80420000;
            }

            lock (this.lockGroups)
            {
                // An unknown profile and a group that returns false both yield the generic bad
                // code 0x80000000, while success yields 0.
                return this.monitoringGroups.TryGetValue(binding.Profile, out var monitoringGroup) &&
                       monitoringGroup.SetMonitoringMode(binding, handle, monitoringMode)
                    // StatusCodes.Good;
                    ? 0u
                    // Error: StatusCodes.Bad;
                    : 0x80000000;
            }
        }

        /// <inheritdoc />
        public void StartMonitoring(
            MonitoredItemHandle handle,
            MonitoredItemCreateRequest request,
            DataChangeEventHandler callback)
        {
            if (!(handle.NodeHandle.UserData is IVariableAccess binding))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Invalid MonitoredItemHandle {handle}!");
                return;
            }

            IMonitoringGroup monitoringGroup;
            lock (this.lockGroups)
            {
                if (!this.monitoringGroups.TryGetValue(binding.Profile, out monitoringGroup))
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"No monitoring group {binding.Profile.DisplayName} found for {handle}!");
                    return;
                }
            }

            // Unlike the other requests, the group's StartMonitoring is called after the lock is
            // released; only the lookup is guarded.
            monitoringGroup.StartMonitoring(binding, handle, request, callback);
        }

        /// <inheritdoc />
        public void StopMonitoring(MonitoredItemHandle handle)
        {
            if (!(handle.NodeHandle.UserData is IVariableAccess binding))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"Invalid MonitoredItemHandle {handle}!");
                return;
            }

            lock (this.lockGroups)
            {
                // An unknown profile is ignored without a log entry, whereas StartMonitoring warns
                // in that case.
                if (this.monitoringGroups.TryGetValue(binding.Profile, out var monitoringGroup))
                {
                    monitoringGroup.StopMonitoring(binding, handle);
                }
            }
        }

        private void Shutdown()
        {
            lock (this.lockGroups)
            {
                // The dictionary is not cleared, so a second Dispose calls Shutdown on every group
                // again.
                foreach (var monitoringGroup in this.monitoringGroups.Values)
                {
                    monitoringGroup.Shutdown();
                }
            }
        }
    }
}
