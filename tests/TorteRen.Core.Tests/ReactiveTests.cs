/*
 * Tests the Landalia.Reactive operators by feeding Subjects synchronously, so every emission is
 * collected before each using block ends and the assertions run. DistinctScan and MergeChanges
 * compare each batch with the previous one. Statistics folds a stream of values into running
 * aggregates and a histogram. ObservableFileSystemWatcher first lists a folder and then watches
 * it. Device and VersionComparer let the MergeChanges tests key items by address while version
 * plus online state decide between Update and None.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Landalia.Reactive;
using Landalia.Reactive.LinqStatistics;
using Landalia.Reactive.MergeChanges;
using Landalia.Reactive.Statistics;
using TorteRen.Core.String;
using TorteRen.Core.Time;
using Xunit;

namespace TorteRen.Core.Tests
{
    public sealed class ReactiveTests
    {
        private sealed class Device
        {
            public Device(int address, string version, bool online = true)
            {
                Address = address;
                Version = version;
                Online = online;
            }

            public int Address { get; }
            public string Version { get; }
            public bool Online { get; }
        }

        private sealed class VersionComparer : IEqualityComparer<Device>
        {
            /// <summary>
            /// Address is left out because MergeChanges already pairs items by the key selector d
            /// =&gt; d.Address; two devices at one address count as unchanged when version and
            /// online state agree.
            /// </summary>
            public bool Equals(Device x, Device y) => x.Version == y.Version && x.Online == y.Online;
            /// <summary>
            /// Hashing only the version stays consistent with Equals, since devices that compare
            /// equal always share a version.
            /// </summary>
            public int GetHashCode(Device obj) => obj.Version.GetHashCode();
        }

        /// <summary>
        /// Like the EtherCAT strategy: a gone device keeps its data and goes offline.
        /// </summary>
        private static readonly MergeStrategy<Device, int> Strategy = new MergeStrategy<Device, int>(
            d => d.Address, new VersionComparer(), (previous, current) => current ?? new Device(previous.Address, previous.Version, false));

        [Fact]
        public void DistinctScanEmitsOnlyTheNewItemsOfEachBatch()
        {
            var batches = new Subject<IEnumerable<int>>();
            var emitted = new List<int[]>();
            // The selector yields current.Except(last): the second batch {1, 2} minus {1, 2} is
            // empty and produces no emission, and the third gives {3}, so only two arrays are
            // recorded.
            using (batches.DistinctScan((last, current) => current.Except(last)).Subscribe(items => emitted.Add(items.ToArray())))
            {
                batches.OnNext(new[] { 1, 2 });
                batches.OnNext(new[] { 1, 2 });
                batches.OnNext(new[] { 2, 3 });
            }

            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3 } }, emitted);
        }

        [Fact]
        public void MergeChangesReportsAddUpdateNoneAndDelete()
        {
            var states = new Subject<IEnumerable<Device>>();
            var lists = new List<ChangeElement<Device>[]>();
            // With true and Strategy every batch is emitted, unchanged items included; a device
            // missing from a batch is reported through the strategy's merge, which receives null
            // for the current value.
            using (states.MergeChanges(true, Strategy).Subscribe(changes => lists.Add(changes.ToArray())))
            {
                states.OnNext(new[] { new Device(1, "a"), new Device(2, "a") });
                states.OnNext(new[] { new Device(1, "a"), new Device(2, "b") });
                states.OnNext(new[] { new Device(2, "b") });
            }

            // The first batch has no predecessor, so both devices are Add.
            Assert.Equal(new[] { ChangeType.Add, ChangeType.Add }, lists[0].Select(c => c.Change));
            // Device 1 keeps version "a" and is None; device 2 goes from "a" to "b" and is Update,
            // carrying the new data.
            Assert.Equal(new[] { ChangeType.None, ChangeType.Update }, lists[1].Select(c => c.Change));
            Assert.Equal("b", lists[1][1].Data.Version);
            // Device 2 is unchanged; device 1 has vanished and is the Delete entry at index 1.
            Assert.Equal(new[] { ChangeType.None, ChangeType.Delete }, lists[2].Select(c => c.Change));
            // The gone device is reported with the data its merge gives: offline.
            Assert.Equal(1, lists[2][1].Data.Address);
            Assert.False(lists[2][1].Data.Online);
        }

        [Fact]
        public void IgnoreNoneAndChangesOnlyDropUnchangedStates()
        {
            var states = new Subject<IEnumerable<Device>>();
            var withAll = new List<ChangeType[]>();
            var changesOnly = new List<ChangeType[]>();
            // The first subscription drops None entries from the full stream, the second asks
            // MergeChanges for changes only; both must give the same lists. The unchanged second
            // batch leaves nothing, and the third keeps only the Add of device 3.
            using (states.MergeChanges(true, Strategy).IgnoreNone().Subscribe(c => withAll.Add(c.Select(e => e.Change).ToArray())))
            using (states.MergeChanges(false, d => d.Address, new VersionComparer()).Subscribe(c => changesOnly.Add(c.Select(e => e.Change).ToArray())))
            {
                states.OnNext(new[] { new Device(1, "a") });
                states.OnNext(new[] { new Device(1, "a") });
                states.OnNext(new[] { new Device(1, "a"), new Device(3, "a") });
            }

            Assert.Equal(new[] { new[] { ChangeType.Add }, new[] { ChangeType.Add } }, withAll);
            Assert.Equal(withAll, changesOnly);
        }

        [Fact]
        public void StatisticsKeepsWelfordValuesAndEmitsCopies()
        {
            var values = new Subject<long>();
            var results = new List<StatisticsData<long, double>>();
            // The range [0, 10] split into 5 bins gives bins of width 2; ImmediateScheduler makes
            // each value produce its result before OnNext returns.
            using (values.Statistics(new Range<double>(0, 10), 5, ImmediateScheduler.Instance, new DateTimeClock()).Subscribe(results.Add))
            {
                foreach (var value in new long[] { 2, 4, 4, 4, 5, 5, 7, 9, 12 })
                {
                    values.OnNext(value);
                }
            }

            var last = results.Last();
            Assert.Equal(9, last.Count);
            Assert.Equal(2, last.Min);
            Assert.Equal(12, last.Max);
            // 2 + 4 + 4 + 4 + 5 + 5 + 7 + 9 + 12 = 52 over 9 values.
            Assert.Equal(52, last.Sum);
            Assert.Equal(52 / 9d, last.Mean, 10);
            // Variance divides M2 by n - 1 = 8, the sample variance of the running sum of squared
            // deviations.
            Assert.Equal(last.M2 / 8, last.Variance, 10);
            // Bins of width 2 over [0, 10]; 12 lies above the range and counts in the last bin.
            Assert.Equal(new[] { 0, 1, 5, 1, 2 }, last.Histogram.Select(bin => bin.Count));
            // Earlier results are copies and did not go on counting.
            Assert.Equal(1, results[0].Count);
            Assert.Equal(1, results[0].Histogram.Sum(bin => bin.Count));
        }

        [Fact]
        public async Task FileWatcherReportsTheInitialStateThenNewFiles()
        {
            using (var folder = new TempFolder())
            {
                File.WriteAllText(Path.Combine(folder.Path, "old.txt"), "x");
                File.WriteAllText(Path.Combine(folder.Path, "other.dat"), "x");
                // The initial state reports existing files matching *.txt as Created, so other.dat
                // never appears.
                var events = ObservableFileSystemWatcher
                    .ObserveFileChangesWithInitialState(folder.Path, new Wildcard("*.txt"), TimeSpan.FromMilliseconds(100), false, 1, DefaultScheduler.Instance)
                    .Where(e => !e.IsDirectory)
                    .Replay();

                using (events.Connect())
                {
                    var initial = await events.FirstAsync().Timeout(TimeSpan.FromSeconds(10));
                    Assert.Equal("old.txt", initial.Name);
                    Assert.Equal(WatcherChangeTypes.Created, initial.ChangeType);

                    // Subscribing before writing ensures the event for new.txt is not missed;
                    // Skip(1) passes over the replayed old.txt.
                    var next = events.Skip(1).FirstAsync().Timeout(TimeSpan.FromSeconds(10)).ToTask();
                    // The watcher starts after the listing; give it a moment before writing.
                    await Task.Delay(500);
                    // skipped.dat does not match the wildcard, so the next event has to be
                    // new.txt.
                    File.WriteAllText(Path.Combine(folder.Path, "skipped.dat"), "x");
                    File.WriteAllText(Path.Combine(folder.Path, "new.txt"), "x");

                    var created = await next;
                    Assert.Equal("new.txt", created.Name);
                    Assert.Equal(Path.Combine(folder.Path, "new.txt"), created.FullPath);
                }
            }
        }
    }
}
