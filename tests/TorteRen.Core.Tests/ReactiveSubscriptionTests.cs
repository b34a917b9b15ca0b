/*
 * Two tests on Rx extension operators fed by subjects. SampleFirst runs on a HistoricalScheduler,
 * where a window passes only when the test advances virtual time. Statistics runs on the immediate
 * scheduler with a DateTimeClock. Each test subscribes, pushes values, disposes the subscription
 * and then checks what was emitted.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Landalia.Reactive;
using Landalia.Reactive.LinqStatistics;
using Landalia.Reactive.Statistics;
using TorteRen.Core.Time;
using Xunit;

namespace TorteRen.Core.Tests
{
    /// <summary>
    /// Rx operators of 019 seen from their subscribers: what the first window yields and what a new subscription starts from.
    /// </summary>
    public sealed class ReactiveSubscriptionTests
    {
        [Fact]
        public void SampleFirstEmitsTheFirstAndTheLastValueOfTheFirstWindow()
        {
            var scheduler = new HistoricalScheduler();
            var values = new Subject<string>();
            var emitted = new List<string>();
            using (values.SampleFirst(TimeSpan.FromSeconds(1), scheduler).Subscribe(emitted.Add))
            {
                values.OnNext("a");
                values.OnNext("b");
                values.OnNext("c");
                // Advancing virtual time by one second closes the first window: "a" was emitted at
                // once as its first value, and "c", its last, at its end, while "b" is dropped.
                scheduler.AdvanceBy(TimeSpan.FromSeconds(1));
            }

            Assert.Equal(new[] { "a", "c" }, emitted);
        }

        [Fact]
        public void StatisticsStartAfreshForEachSubscription()
        {
            var values = new Subject<int>();
            var statistics = values.Statistics(new Range<double>(0, 10), 5, ImmediateScheduler.Instance, new DateTimeClock());
            using (statistics.Subscribe(_ => { }))
            {
                values.OnNext(1);
                values.OnNext(2);
            }

            var results = new List<StatisticsData<int, double>>();
            // The 1 and 2 pushed during the first subscription are not carried over, so this
            // subscription sees only 5: Count 1 and Mean 5.
            using (statistics.Subscribe(results.Add))
            {
                values.OnNext(5);
            }

            Assert.Equal(1, results[0].Count);
            Assert.Equal(5, results[0].Mean);
        }
    }
}
