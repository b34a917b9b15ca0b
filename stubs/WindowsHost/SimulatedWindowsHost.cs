// Stand-in data for the Windows host APIs (WMI, event log, performance counters, registry) off Windows:
// the simulated host described in windows-host.json. Compiled into each Windows-host stand-in in stubs/.
using System;
using System.IO;
using System.Text.Json;

namespace WindowsHostStandIn
{
    internal static class SimulatedWindowsHost
    {
        /// <summary>The environment variable naming the data file; without it, windows-host.json next to this assembly is read.</summary>
        public const string DataFileVariable = "WINDOWS_HOST_DATA";

        private static readonly Lazy<JsonElement> Root = new Lazy<JsonElement>(Load);

        /// <summary>A top-level section of the data file, or an empty object when the file has none.</summary>
        public static JsonElement Section(string name)
        {
            return Root.Value.TryGetProperty(name, out JsonElement section) ? section : JsonDocument.Parse("{}").RootElement;
        }

        private static JsonElement Load()
        {
            string path = Environment.GetEnvironmentVariable(DataFileVariable);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(SimulatedWindowsHost).Assembly.Location) ?? string.Empty, "windows-host.json");
            }

            using JsonDocument document = JsonDocument.Parse(File.ReadAllText(path));
            return document.RootElement.Clone();
        }
    }
}
