/*
 * Tests the Windows host data sources against one server fixture that xUnit creates once and
 * shares across the class. Event log history is read through OPC UA HistoryRead in pages.
 * Performance counters, process info, the registry, WMI and the system info tree are read through
 * the fixture's repository and bindings. Helpers unwrap ExtensionObject bodies, read bindings with
 * a good-status check, and follow continuation points. The registry test writes a value, which
 * then stays in the shared fixture for the class's later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using TorteRen.Framework.Components.DataSource;
using TorteRen.Framework.Components.Windows.PerformanceMonitor;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.SourceProfiles;
using Xunit;
using HistoryEventReadResult = NormeTra.UaClient.HistoryEventReadResult;
using ObjectTypeIds = NormeTra.UaBase.ObjectTypeIds;

namespace TorteRen.Framework.Components.Windows.Tests
{
    /// 008's jobs over the simulated Windows host (stubs/WindowsHost/windows-host.json).
    public class WindowsHostTests : IClassFixture<WindowsHostServer>
    {
        /// <summary>
        /// Base registry key for the value the write test creates and reads.
        /// </summary>
        private const string CurrentVersion = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private readonly WindowsHostServer host;

        public WindowsHostTests(WindowsHostServer host)
        {
            this.host = host;
        }

        [Fact]
        public void EventLogHistory_ReadInPages_ContinuesAfterTheLastEventOfEachPage()
        {
            // MinValue for both times reads from the first event onward, two events per page, so
            // the five events take three pages (2 + 2 + 1).
            List<HistoryEventFieldList> events = ReadHistory(new ReadEventDetails { NumValuesPerNode = 2, StartTime = DateTime.MinValue, EndTime = DateTime.MinValue }, out int pages);

            // Record 103 has no message text: its string properties stand in.
            Assert.Equal(new[] { "Controller started.", "Drive bus warning.", "Emergency stopX11", "Program CELL.SRC selected.", "Controller stopped." },
                events.Select(e => ((LocalizedText)e.EventFields[0].Value).Text));
            Assert.Equal(3, pages);
            // Field 1 is Severity: the third event has 700 and the second 500.
            Assert.Equal(700, Convert.ToInt32(events[2].EventFields[1].Value));
            Assert.Equal(500, Convert.ToInt32(events[1].EventFields[1].Value));
        }

        [Fact]
        public void EventLogHistory_StartAfterEnd_ReadsTheEventsBetweenNewestFirst()
        {
            var start = new DateTime(2024, 3, 14, 8, 16, 0, DateTimeKind.Utc);
            var end = new DateTime(2024, 3, 14, 8, 4, 0, DateTimeKind.Utc);

            // A start later than the end reads backwards, newest first; NumValuesPerNode 0 sets no
            // page limit, so all three events come in one page.
            List<HistoryEventFieldList> events = ReadHistory(new ReadEventDetails { NumValuesPerNode = 0, StartTime = start, EndTime = end }, out int pages);

            Assert.Equal(new[] { "Program CELL.SRC selected.", "Emergency stopX11", "Drive bus warning." }, events.Select(e => ((LocalizedText)e.EventFields[0].Value).Text));
            Assert.Equal(1, pages);
        }

        [Fact]
        public void PerformanceCounterVariable_Read_GivesTheCounterOfTheInstance()
        {
            // The address is the category and instance path plus the counter name.
            DataValue value = host.Read(WinPerfMonVariableSourceProfile.Instance.CreateAddress("/Processor(_Total)", "% Idle Time"));

            Assert.True(StatusCode.IsGood(value.StatusCode), value.StatusCode.ToString());
            // The counter value comes back as a float.
            Assert.Equal(87.5f, value.Value);
        }

        [Fact]
        public async Task PerformanceCounterQuery_FromTheRoot_GivesTheCountersOfEachInstanceOfTheCategories()
        {
            // Queries three levels down from the root and keeps only the Processor counters.
            List<WinPerfVariableDataInfo> counters = host.Repository.Query(WinPerfMonVariableSourceProfile.Instance.CreateAddress("/"), 3)
                .OfType<WinPerfVariableDataInfo>().Where(info => info.Counter.CategoryName == "Processor").ToList();

            // Exactly one entry may match instance 1 and that counter name.
            WinPerfVariableDataInfo counter = Assert.Single(counters, info => info.Counter.InstanceName == "1" && info.Counter.CounterName == "% Processor Time");
            DataValue value = (await counter.ReadAsync(null, TimeSpan.Zero)).DataValue;
            Assert.Equal(10f, value.Value);
            // Six Processor counters in all, across its instances.
            Assert.Equal(6, counters.Count);
        }

        [Fact]
        public void ProcessInfo_OfNamedProcesses_GivesTheirCounters()
        {
            // Both process names go into the instance part of the path; the value is an array
            // unwrapped by Body.
            DataValue value = host.Read(WinProcessInfoSourceProfile.Instance.CreateAddress("/Process(Cross3,OpcUaService)", "KSSProcesses"));

            Assert.True(StatusCode.IsGood(value.StatusCode), value.StatusCode.ToString());
            ProcessResource[] processes = ((IEnumerable<object>)value.Value).Select(Body).Cast<ProcessResource>().ToArray();
            // The processes come back in the order they were named.
            Assert.Equal(new[] { "Cross3", "OpcUaService" }, processes.Select(process => process.Name));
            Assert.Equal(2144u, processes[0].PID);
            Assert.Equal(812u, processes[0].ParentPID);
            Assert.Equal(157286400ul, processes[0].Memory);
            Assert.Equal(4.5, processes[0].CpuUsage);
        }

        [Fact]
        public async Task RegistryValue_Written_ReadsBack()
        {
            DataAddress address = WinRegistrySourceProfile.Instance.CreateAddress(CurrentVersion + @"\LandaliaDeviceInfo", "CellDescription");

            // An empty numeric range writes the whole value through the repository's binding.
            StatusCode written = await host.Repository.GetBinding(address).WriteAsync(new DataValue(new Variant("Painting cell")), NumericRange.Empty);

            Assert.True(StatusCode.IsGood(written), written.ToString());
            // Read back through a separate host read, not the binding that wrote it.
            Assert.Equal("Painting cell", host.Read(address).Value);
        }

        [Fact]
        public void WmiVariable_Read_GivesThePropertyOfTheClassInstance()
        {
            DataValue value = host.Read(WinWmiVariableSourceProfile.Instance.CreateAddress("/Win32_OperatingSystem", "TotalVisibleMemorySize"));

            Assert.True(StatusCode.IsGood(value.StatusCode), value.StatusCode.ToString());
            // WMI's size comes back as a ulong.
            Assert.Equal(8388608ul, value.Value);
        }

        [Fact]
        public async Task WmiQueryVariable_Read_GivesThePropertyOfTheFirstResultObject()
        {
            DataAddress address = WinWmiVariableSourceProfile.Instance.CreateAddress("/Win32_OperatingSystem", "Caption", "SELECT Caption FROM Win32_OperatingSystem");
            // Reuses the reader of the repository's variable for this address in a new variable
            // declared as string.
            var reader = (IVariableReader<WinWmiVariableSourceProfile>)((VariableDataInfo<WinWmiVariableSourceProfile>)host.Repository.Get(address)).Reader;

            DataValue value = (await new WmiQueryVariable(address, reader, typeof(string)).ReadAsync(null, TimeSpan.Zero)).DataValue;

            Assert.True(StatusCode.IsGood(value.StatusCode), value.StatusCode.ToString());
            Assert.Equal("Microsoft Windows 10 IoT Enterprise LTSC", value.Value);
        }

        [Fact]
        public void SystemInfoTree_HoldsDiskMainBoardOperatingSystemAndSoftwareOptions()
        {
            // Depth 10 from the root; keys are component names, so a duplicate name would throw in
            // ToDictionary.
            Dictionary<string, ComponentInfo> components = host.Repository.Query(SystemInfoSourceProfile.Instance.CreateAddress("/"), 10)
                .OfType<ObjectDataInfo<SystemInfoSourceProfile>>()
                .ToDictionary(info => info.Component.Name, info => info.Component);

            // Compared element by element with the keys in the order the dictionary enumerates
            // them.
            Assert.Equal(new[] { "HDD_0", "MainBoard", "GripperTech", "SafeOperation", "ArcTech", "KSS", "Windows" }, components.Keys);

            ComponentInfo disk = components["HDD_0"];
            Assert.Equal("54FS1234T5ZW", Read(disk.SerialNumber));
            Assert.Equal("C; D", Read(disk.Parameter["LogicalDrives"]));
            SmartAttribute[] smart = ((IEnumerable<object>)Read(disk.Parameter["SMART"])).Select(Body).Cast<SmartAttribute>().ToArray();
            // Attribute 194 must occur exactly once in the SMART list.
            Assert.Equal(36ul, smart.Single(attribute => attribute.Id == 194).RawValue);

            ComponentInfo mainBoard = components["MainBoard"];
            Assert.Equal("MCC20 (D3076-K1)", ((LocalizedText)Read(mainBoard.Model)).Text);
            Assert.Equal("MBFX12345678", Read(mainBoard.SerialNumber));
            Assert.Equal("Intel(R) Core(TM) i7-7700 CPU @ 3.60GHz", Read(mainBoard.Parameter["ProcessorName"]));

            var windows = (OperatingSystemInfo)components["Windows"];
            Assert.Equal("Windows 10 IoT Enterprise LTSC 2021", ((LocalizedText)Read(windows.Model)).Text);
            Assert.Equal(12.5, Read(windows.TotalCpuUsage));
            // Expected as the WMI size read in the earlier test times 1024: 8388608 × 1024 =
            // 8589934592.
            Assert.Equal(8388608ul * 1024, Read(windows.Parameter["TotalPhysicalMemory"]));
            // Partitions are an array of ExtensionObjects, unwrapped by Body before their names
            // are compared.
            Assert.Equal(new[] { "C:", "D:" }, ((IEnumerable<object>)Read(windows.PartitionInformation)).Select(Body).Cast<PartitionInformation>().Select(partition => partition.Name));
            Assert.Equal("SU 2024-02", Read(windows.SecurityUpdate));

            Assert.Equal("3.2.1.7", Read(components["GripperTech"].SoftwareRevision));
            Assert.Equal("Safety Systems Ltd.", ((LocalizedText)Read(components["SafeOperation"].Manufacturer)).Text);
            Assert.Equal("4.0.2.11", Read(components["ArcTech"].SoftwareRevision));
            Assert.Equal("8.7.3.1234", Read(components["KSS"].SoftwareRevision));
        }

        /// <summary>Reads the history of the Application log (Message, Severity) page by page, with no event item on it before.</summary>
        private List<HistoryEventFieldList> ReadHistory(ReadEventDetails details, out int pages)
        {
            // A null result means the log node wasn't found, and the test fails before any read.
            NodeId log = host.NodeManager.FindNodeIdByBrowsePath(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem, new[] { "Diagnosis", "LogBook", "Application" }, 7);
            Assert.NotNull(log);

            // The caller's details get a new filter, so field 0 is always Message and field 1
            // Severity.
            details.Filter = new EventFilter();
            foreach (string field in new[] { "Message", "Severity" })
            {
                details.Filter.SelectClauses.Add(new SimpleAttributeOperand { TypeDefinitionId = ObjectTypeIds.BaseEventType, BrowsePath = { new QualifiedName(field) }, AttributeId = Attributes.Value });
            }

            var events = new List<HistoryEventFieldList>();
            pages = 0;
            // A null continuation point starts a new read; each later read passes the one the
            // previous page returned.
            byte[] continuationPoint = null;
            do
            {
                HistoryEventReadResult page = host.Session.HistoryReadEvent(new[] { new HistoryReadValueId { NodeId = log, ContinuationPoint = continuationPoint } }, details)[0];
                Assert.True(StatusCode.IsGood(page.StatusCode), page.StatusCode.ToString());
                events.AddRange(page.Events);
                continuationPoint = page.ContinuationPoint;
                pages++;
            }
            while (continuationPoint?.Length > 0 && pages < 10);

            return events;
        }

        /// <summary>A query-based WMI variable declared as the given type.</summary>
        private sealed class WmiQueryVariable : VariableDataInfo<WinWmiVariableSourceProfile>
        {
            /// <summary>
            /// A read-only variable built with the null writer and current-read access; the given
            /// type becomes its source data type, string in the query test.
            /// </summary>
            public WmiQueryVariable(DataAddress address, IVariableReader<WinWmiVariableSourceProfile> reader, Type type)
                : base(address, WinWmiVariableSourceProfile.Instance, reader, NullVariableWriter<WinWmiVariableSourceProfile>.Instance, TorteRen.Framework.DataInfo.AccessLevels.CurrentRead, Variant.Null)
            {
                SourceDataType = type;
            }
        }

        /// <summary>
        /// Unwraps ExtensionObject elements to their body and passes other elements through, so
        /// structure arrays can be cast to their types.
        /// </summary>
        private static object Body(object element)
        {
            return element is ExtensionObject extension ? extension.Body : element;
        }

        private static object Read(TorteRen.Framework.Binding.VariableBinding binding)
        {
            // Reads with a zero age and fails with the binding's browse name and status unless the
            // status is good.
            DataValue value = binding.ReadValue(TimeSpan.Zero);
            Assert.True(StatusCode.IsGood(value.StatusCode), binding.BrowseName + ": " + value.StatusCode);
            return value.Value;
        }
    }
}
