/*
 * Exercises variable bindings over three kinds of source: INI files read through
 * IniVariableReader, a writable virtual source backed by an in-memory device, and inline or push
 * bindings. Each test builds a binding from a data info or from BindingBuilder, then reads, writes
 * or monitors through it and checks the value and the status code. INI tests write their files
 * into a temporary folder that the constructor creates and Dispose removes. CreateIniSource and
 * IniAddress go together: the address carries the INI file path and a "section/key" query, and the
 * source resolves it into a variable info.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NormeTra.UaBase;
using NormeTra.UaServer;
using TorteRen.Core.Time;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.IniFile;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.SourceProfiles;
using Xunit;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Tests
{
    /// Variables bound to data sources, read, written and monitored through the framework's bindings.
    public class VariableBindingTests : IDisposable
    {
        /// <summary>
        /// "Config" sits below a directory named by a fresh GUID, so each test class instance gets
        /// its own folder; xUnit creates one instance per test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "torteren-framework-" + Guid.NewGuid().ToString("N"), "Config");
        private readonly IClock clock = new DateTimeClock();

        public VariableBindingTests()
        {
            // CreateDirectory also creates the GUID parent directory.
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Deletes the GUID parent recursively, which removes Config and every INI file the
            // test wrote.
            Directory.Delete(Path.GetDirectoryName(folder), true);
        }

        [Fact]
        public async Task IniVariable_ReadThroughItsBinding_ReturnsTheValueOfTheSectionKey()
        {
            // Both sections hold a Port key, so reading 4840 rather than 1 shows the query is
            // resolved within its section.
            string iniFile = WriteIni("Robot.ini", "[General]", "Port=4840", "[Other]", "Port=1");
            IniVariableSource source = CreateIniSource();

            // The cast is needed because Get returns a general data info; a null caller state and
            // a zero age are passed to the read.
            VariableBinding binding = ((IVariableInfo)source.Get(IniAddress(iniFile, "p=General/Port"))).CreateBinding();
            DataSourceValue value = await binding.ReadAsync(null, TimeSpan.Zero);

            Assert.True(StatusCode.IsGood(value.DataValue.StatusCode), value.DataValue.StatusCode.ToString());
            Assert.Equal("4840", value.DataValue.Value);
        }

        [Fact]
        public async Task IniReader_BatchRead_AnswersEachVariableInOrder_AndAMissingKeyWithBadNotFound()
        {
            string iniFile = WriteIni("Robot.ini", "[General]", "Port=4840", "Name=KR6");
            IniVariableSource source = CreateIniSource();
            IVariableReader reader = new IniVariableReader(new FileSystem(), clock);

            // The three queries are Name, a missing key and Port; the results are compared by
            // position, so the reader must answer in input order even when one item fails.
            IEnumerable<DataSourceValue> values = await reader.ReadAsync(new[] { "p=General/Name", "p=General/Missing", "p=General/Port" }
                .Select(query => new ReadParameter((IVariableInfo)source.Get(IniAddress(iniFile, query)), query, TimeSpan.Zero)), CancellationToken.None);

            Assert.Equal(new object[] { "KR6", null, "4840" }, values.Select(value => value.DataValue.Value).ToArray());
            Assert.Equal(StatusCodes.BadNotFound, values.ElementAt(1).DataValue.StatusCode.Code);
            // CallerState is the query string handed to ReadParameter, which lets a caller match a
            // failed result to its request.
            Assert.Equal("p=General/Missing", values.ElementAt(1).CallerState);
        }

        [Fact]
        public async Task IniVariable_Write_IsRefusedWithBadNotWritable()
        {
            string iniFile = WriteIni("Robot.ini", "[General]", "Port=4840");
            // The source is built with NullVariableWriter, so this binding has no working writer
            // behind it.
            VariableBinding binding = ((IVariableInfo)CreateIniSource().Get(IniAddress(iniFile, "p=General/Port"))).CreateBinding();

            StatusCode result = await binding.WriteAsync(new DataValue(new Variant("1")), NumericRange.Empty);

            Assert.Equal(StatusCodes.BadNotWritable, result.Code);
        }

        [Fact]
        public async Task WritableVariable_WrittenThroughItsBinding_ReachesTheWriter_AndIsReadBackThroughTheReader()
        {
            MemoryDevice device = new MemoryDevice();
            DataAddress address = VirtualVariableSourceProfile.Instance.CreateAddress("/Robot", "Override");
            // MemoryDevice serves as both reader and writer; the access level allows reads and
            // writes, and the variable starts from Variant(0).
            VariableBinding binding = new VariableDataInfo<VirtualVariableSourceProfile>(address, VirtualVariableSourceProfile.Instance,
                device, device, AccessLevels.CurrentReadOrWrite, new Variant(0)).CreateBinding();

            StatusCode result = await binding.WriteAsync(new DataValue(new Variant(75)), NumericRange.Empty);
            // The device's read looks the address up in Values, which only the preceding write
            // fills, so the read must come after the write.
            DataSourceValue value = await binding.ReadAsync(null, TimeSpan.Zero);

            Assert.True(StatusCode.IsGood(result), result.ToString());
            Assert.Equal(75, device.Values[address].Value);
            Assert.Equal(75, value.DataValue.Value);
        }

        [Fact]
        public async Task InlineVariable_WhoseDelegateThrows_IsReadWithABadStatus()
        {
            // The delegate throws on every call; the binding must turn that exception into a bad
            // status instead of letting it escape ReadAsync.
            InlineBinding<int> binding = new InlineBinding<int>(() => throw new InvalidOperationException("offline"), "Speed", 0, clock);

            DataSourceValue value = await binding.ReadAsync(null, TimeSpan.Zero);

            Assert.True(StatusCode.IsBad(value.DataValue.StatusCode), value.DataValue.StatusCode.ToString());
        }

        [Fact]
        public async Task ArrayVariable_WrittenWholeWithoutIndexRange_IsReplaced()
        {
            // Starts with two elements; the written array has three, so the test shows that a
            // write with an empty range may change the length.
            InlineBinding<int[]> binding = new InlineBinding<int[]>(new[] { 1, 2 }, "Loads", clock, true);

            StatusCode result = await binding.WriteAsync(new DataValue(new Variant(new[] { 3, 4, 5 })), NumericRange.Empty);
            DataSourceValue value = await binding.ReadAsync(null, TimeSpan.Zero);

            Assert.True(StatusCode.IsGood(result), result.ToString());
            Assert.Equal(new[] { 3, 4, 5 }, value.DataValue.Value);
        }

        [Fact]
        public void PushedVariable_Monitored_ReportsTheChangeToTheMonitoredItem()
        {
            DataAddress component = JsonDataSetSourceProfile.Instance.CreateAddress("/Robot", "Axis1");
            // The cast is needed to reach StartMonitoring and OnNext on the concrete push binding.
            PushBinding<double> binding = (PushBinding<double>)BindingBuilder.GetPushBinding(0.0, "Speed", clock, JsonDataSetSourceProfile.Instance, component);
            List<object> reported = new List<object>();
            ManualResetEventSlim changed = new ManualResetEventSlim();
            MonitoredItemHandle item = new MonitoredItemHandle((NodeAttributeHandle)null, 7u);

            // The callback may run on another thread, so it locks the list; it signals only when
            // item 7 reports 12.5, while every other report is just recorded for the failure
            // message.
            StatusCode started = binding.StartMonitoring(item, new MonitoredItemCreateRequest { MonitoringMode = MonitoringMode.Reporting },
                (context, itemHandle, value, doNotBlock) =>
                {
                    lock (reported)
                    {
                        reported.Add(value.Value);
                        if (itemHandle == item && Equals(value.Value, 12.5))
                            changed.Set();
                    }
                });
            // The value is pushed only after monitoring has started, so the change reaches the
            // registered callback.
            binding.OnNext(12.5);

            Assert.True(StatusCode.IsGood(started), started.ToString());
            // Waits up to five seconds; on timeout the message lists every value that was
            // reported.
            Assert.True(changed.Wait(TimeSpan.FromSeconds(5)), "reported: " + string.Join(", ", reported));
            Assert.Equal(StatusCodes.Good, binding.StopMonitoring(item).Code);
        }

        private IniVariableSource CreateIniSource()
        {
            // With NullVariableWriter as the writer, writes through this source are refused.
            return new IniVariableSource(null, new IniVariableReader(new FileSystem(), clock), NullVariableWriter<IniVariableSourceProfile>.Instance);
        }

        private static DataAddress IniAddress(string iniFile, string query)
        {
            // The browse name is the last segment of the query: "p=General/Port" gives "Port".
            return IniVariableSourceProfile.Instance.CreateAddress(iniFile, query.Split('/').Last(), query);
        }

        private string WriteIni(string name, params string[] lines)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// The device behind a writable source: values written are kept and read back.
        private sealed class MemoryDevice : IVariableReader<VirtualVariableSourceProfile>, IVariableWriter<VirtualVariableSourceProfile>
        {
            /// <summary>
            /// Keyed by address; an entry appears only once a write has stored it.
            /// </summary>
            public Dictionary<DataAddress, DataValue> Values { get; } = new Dictionary<DataAddress, DataValue>();

            public VirtualVariableSourceProfile Profile => VirtualVariableSourceProfile.Instance;

            public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
            {
                // The dictionary indexer throws KeyNotFoundException for an address that was never
                // written.
                return Task.FromResult(new DataSourceValue(readParameter.VariableInfo, Values[readParameter.VariableInfo.Address], readParameter.CallerState));
            }

            public async Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
            {
                // Task.WhenAll returns the results in the order of readParameters, so the batch
                // keeps input order.
                return await Task.WhenAll(readParameters.Select(ReadAsync));
            }

            public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
            {
                throw new NotSupportedException();
            }

            public Task WriteAsync(WriteParameter writeParameter)
            {
                Values[writeParameter.VariableInfo.Address] = writeParameter.DataValue;
                return Task.CompletedTask;
            }

            public Task WriteAsync(IEnumerable<WriteParameter> writeParameters)
            {
                throw new NotSupportedException();
            }
        }
    }
}
