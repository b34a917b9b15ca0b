/*
 * Tests the ProConOS data source, reader and writer against a PLC simulator whose frames carry at
 * most 24 bytes of data, so variable lists and values are split across frames. The constructor
 * starts the simulator and builds one ProConOSValueCache that the reader, the writer and the
 * source share, configured with the simulator's port. Each test writes a variable list into the
 * project, calls source.Init, queries the variable infos and then reads or writes, often checking
 * the result against raw simulator memory. Dispose closes the source before stopping the simulator
 * and disposing the project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using NormeTra.UaBase;
using ProConOsPlc;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.ProConOS;
using TorteRen.ProConOS.DataSource;
using Xunit;

namespace TorteRen.ProConOS.Tests
{
    /// The ProConOS data source, its reader and writer and the value cache against the PLC simulator; the
    /// simulator takes small frames, so lists and values travel in several frames.
    public sealed class ProConOSVariableSourceTests : IDisposable
    {
        private readonly PlcProject project = new PlcProject();
        private readonly PlcSimulator plc;
        private readonly ProConOsVariableReader reader;
        private readonly ProConOSVariableWriter writer;
        private readonly ProConOSVariableSource source;

        public ProConOSVariableSourceTests()
        {
            // maxDataSize 24 is what forces the lists and values in these tests to travel in
            // several frames.
            plc = new PlcSimulator(0, maxDataSize: 24);
            plc.Start();
            var clock = new DateTimeClock();
            // The same cache instance goes to the reader, the writer and the source, so a write
            // and a later read see the same state.
            var cache = new ProConOSValueCache(clock, project.Configuration(plc.Port));
            reader = new ProConOsVariableReader(clock, cache);
            writer = new ProConOSVariableWriter(cache);
            source = new ProConOSVariableSource(cache, new TelbeliaEnvironment(new FileSystem(), project.Configuration(plc.Port)), null, reader, writer, null);
        }

        [Fact]
        public async Task ListsAndValuesLongerThanAFrame_TravelInParts_AndEveryValueIsRead()
        {
            project.WriteVariableList();
            // Init must follow WriteVariableList, because it loads the list the project has just
            // written.
            source.Init();

            List<IVariableInfo> infos = Query();

            Assert.Equal(new[] { "PLCMODE_RUN", "nCounter", "rSpeed", "lrPosition", "nSetpoint" }, infos.Select(info => info.BrowseName));
            // The values cover several types: a BOOL, a DINT, a REAL read as float, an LREAL read
            // as double and another DINT.
            Assert.Equal(new object[] { true, 42, 1.5f, -12.25, 100 }, await ReadAll(infos));
        }

        [Fact]
        public async Task AnOverwriteLongerThanAFrame_TravelsInParts_AndChangesThePlc()
        {
            project.WriteVariableList();
            source.Init();
            IVariableInfo counter = Query().Single(info => info.BrowseName == "nCounter");

            await writer.WriteAsync(new WriteParameter(counter, new DataValue(new Variant(4711)), (string) null));
            // Gives the simulator time to apply the write before its memory is read directly.
            Thread.Sleep(20);

            // Reads nCounter's four bytes straight from simulator memory, so the check does not
            // depend on the cache.
            Assert.Equal(4711, BitConverter.ToInt32(plc.Read(0x104, 4), 0));
            Assert.Equal(new object[] { 4711 }, await ReadAll(new[] { counter }));
        }

        [Fact]
        public async Task AStringWithMultiByteCharacters_StaysInItsSlot_AndCarriesItsByteLength()
        {
            // Adds a STRING variable at 0x300 whose slot is 85 bytes long.
            project.WriteVariableList(extraLine: PlcProject.Line("Main.sText", "STRING", 0x300, 85));
            source.Init();
            IVariableInfo text = Query().Single(info => info.BrowseName == "sText");
            // Marker bytes placed directly after the slot; the write must leave them untouched.
            plc.Write(0x300 + 85, new byte[] { 0xAB, 0xCD });

            await writer.WriteAsync(new WriteParameter(text, new DataValue(new Variant("Größe")), (string) null));
            Thread.Sleep(20);

            Assert.Equal(new byte[] { 0xAB, 0xCD }, plc.Read(0x300 + 85, 2));
            // The two bytes at 0x302 hold the string's byte length in Encoding.Default; in an
            // encoding where ö and ß take two bytes each, that is 7, not the 5 characters.
            Assert.Equal(System.Text.Encoding.Default.GetByteCount("Größe"), BitConverter.ToUInt16(plc.Read(0x302, 2), 0));
        }

        [Fact]
        public async Task Write_ToAnSRLocation_IsRefused_AndThePlcKeepsItsValue()
        {
            // Gives nCounter an %SR4 location, which the writer must refuse.
            project.WriteVariableList(line => line.Replace("@GV.nCounter,,", "@GV.nCounter,%SR4,"));
            source.Init();
            IVariableInfo counter = Query().Single(info => info.BrowseName == "nCounter");

            var refused = await Assert.ThrowsAsync<StatusException>(() => writer.WriteAsync(new WriteParameter(counter, new DataValue(new Variant(7)), (string) null)));

            Assert.Equal((uint) StatusCodes.BadNotWritable, refused.StatusCode.Code);
            // 42 is nCounter's value from the variable list, so the refused write left the PLC
            // unchanged.
            Assert.Equal(42, BitConverter.ToInt32(plc.Read(0x104, 4), 0));
        }

        [Fact]
        public async Task Write_ToAGroupTheNewProjectNoLongerHas_IsRefusedForTheMissingDefinition()
        {
            project.WriteVariableList();
            source.Init();
            IVariableInfo setpoint = Query().Single(info => info.BrowseName == "nSetpoint");
            // Moves nSetpoint from group Main to group Other and reloads, so the info taken
            // earlier points to a group that no longer exists.
            project.WriteVariableList(line => line.Replace("Main.nSetpoint", "Other.nSetpoint"));
            source.Init();

            await Assert.ThrowsAsync<ArgumentNullException>(() => writer.WriteAsync(new WriteParameter(setpoint, new DataValue(new Variant(7)), (string) null)));
            // nSetpoint at 0x200 keeps its listed value of 100.
            Assert.Equal(100, BitConverter.ToInt32(plc.Read(0x200, 4), 0));
        }

        [Fact]
        public async Task AnOverwrite_ThePlcNoLongerAnswers_IsReportedAsFailed()
        {
            project.WriteVariableList();
            source.Init();
            IVariableInfo counter = Query().Single(info => info.BrowseName == "nCounter");
            // The simulator is stopped before the write, so the overwrite gets no answer.
            plc.Dispose();

            await Assert.ThrowsAsync<StatusException>(() => writer.WriteAsync(new WriteParameter(counter, new DataValue(new Variant(7)), (string) null)));
        }

        [Fact]
        public async Task AVariableOutsideThePlcMemory_ReadsAsNotReadable_AndTheOtherListsStillRead()
        {
            // Placed at 0xFFFE with four bytes, so the variable reaches outside the simulator's
            // memory.
            project.WriteVariableList(extraLine: PlcProject.Line("Fault.nBeyond", "DINT", 0xFFFE, 4));
            source.Init();
            List<IVariableInfo> infos = Query();

            DataSourceValue beyond = await reader.ReadAsync(new ReadParameter(infos.Single(info => info.BrowseName == "nBeyond"), null, TimeSpan.Zero));

            Assert.Equal((uint) StatusCodes.BadNotReadable, beyond.DataValue.StatusCode.Code);
            // A read of another list still succeeds after the failed one.
            Assert.Equal(new object[] { 100 }, await ReadAll(infos.Where(info => info.BrowseName == "nSetpoint")));
        }

        public void Dispose()
        {
            source.Close();
            plc.Dispose();
            project.Dispose();
        }

        private List<IVariableInfo> Query()
        {
            // Queries from the root address of the ProConOS profile and returns the results as
            // variable infos.
            return source.Query(new DataAddress(ProConOSVariableSourceProfile.Instance.Uri), 3000).Cast<IVariableInfo>().ToList();
        }

        private async Task<object[]> ReadAll(IEnumerable<IVariableInfo> infos)
        {
            IEnumerable<DataSourceValue> values = await reader.ReadAsync(infos.Select(info => new ReadParameter(info, null, TimeSpan.Zero)), CancellationToken.None);
            // Unwraps each Variant to its plain value so the results can be compared with object
            // arrays.
            return values.Select(value => value.DataValue.WrappedValue.Value).ToArray();
        }
    }
}
