// Stand-in for Windows performance counters (System.Diagnostics.PerformanceCounter, which throws off Windows): the
// categories, instances and counter values of the simulated host in windows-host.json ("performanceCounters":
// category -> type and instance -> counter -> value; a single-instance category has the one instance "").
// Written from the callers in 008 (TorteRen.Framework.Components.Windows).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using WindowsHostStandIn;

namespace System.Diagnostics
{
    public enum PerformanceCounterCategoryType
    {
        Unknown = -1,
        SingleInstance = 0,
        MultiInstance = 1
    }

    public sealed class PerformanceCounterCategory
    {
        /// <summary>Like on Windows, the name is only checked when the category is used.</summary>
        public PerformanceCounterCategory(string categoryName)
        {
            CategoryName = categoryName ?? throw new ArgumentNullException(nameof(categoryName));
        }

        public string CategoryName { get; }

        public PerformanceCounterCategoryType CategoryType => Enum.Parse<PerformanceCounterCategoryType>(Data.GetProperty("type").GetString());

        private JsonElement Data => SimulatedCounters.Category(CategoryName);

        public static PerformanceCounterCategory[] GetCategories()
        {
            return SimulatedWindowsHost.Section("performanceCounters").EnumerateObject().Select(category => new PerformanceCounterCategory(category.Name)).ToArray();
        }

        /// <summary>The instances of a multi-instance category; a single-instance category has none.</summary>
        public string[] GetInstanceNames()
        {
            return CategoryType == PerformanceCounterCategoryType.MultiInstance
                ? Data.GetProperty("instances").EnumerateObject().Select(instance => instance.Name).ToArray()
                : Array.Empty<string>();
        }

        /// <summary>The counters of the category for one instance; like on Windows, "" is accepted for any category.</summary>
        public PerformanceCounter[] GetCounters(string instanceName)
        {
            JsonElement instances = Data.GetProperty("instances");
            if (instanceName.Length != 0 && !instances.TryGetProperty(instanceName, out _))
            {
                throw new InvalidOperationException($"Instance '{instanceName}' does not exist in the specified Category.");
            }

            return instances.EnumerateObject().SelectMany(instance => instance.Value.EnumerateObject().Select(counter => counter.Name)).Distinct()
                .Select(counterName => new PerformanceCounter(CategoryName, counterName, instanceName)).ToArray();
        }
    }

    public sealed class PerformanceCounter : IDisposable
    {
        /// <summary>Like on Windows, category and counter must exist; the instance is only checked when a value is read.</summary>
        public PerformanceCounter(string categoryName, string counterName, string instanceName)
        {
            CategoryName = categoryName;
            CounterName = counterName;
            InstanceName = instanceName ?? string.Empty;
            if (!SimulatedCounters.Category(categoryName).GetProperty("instances").EnumerateObject().Any(instance => instance.Value.TryGetProperty(counterName, out _)))
            {
                throw new InvalidOperationException($"Counter '{counterName}' does not exist in the specified Category.");
            }
        }

        public string CategoryName { get; }

        public string CounterName { get; }

        public string InstanceName { get; }

        /// <summary>The counter's current value; throws when the instance does not exist (any more).</summary>
        public float NextValue()
        {
            if (!SimulatedCounters.Category(CategoryName).GetProperty("instances").TryGetProperty(InstanceName, out JsonElement counters))
            {
                throw new InvalidOperationException($"Instance '{InstanceName}' does not exist in the specified Category.");
            }

            return counters.GetProperty(CounterName).GetSingle();
        }

        public void Dispose()
        {
        }
    }

    internal static class SimulatedCounters
    {
        public static JsonElement Category(string categoryName)
        {
            return SimulatedWindowsHost.Section("performanceCounters").TryGetProperty(categoryName, out JsonElement category)
                ? category
                : throw new InvalidOperationException($"Category does not exist: {categoryName}");
        }
    }
}
