namespace Landalia.Reactive
{
    using System;
    using System.Reactive;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using TorteRen.Core.Trace;
    using Landalia.Reactive.Logger;
    using TraceTemplate = TorteRen.Core.Trace.LandaliaLoggerTemplate<Landalia.Reactive.Logger.TraceRx.ModuleInfo>;

    /// <summary>
    /// The observable trigger extensions.
    /// </summary>
    public static class ObservableTriggerExtensions
    {
        /// <summary>
        /// Trigger periodically an IObservable.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="lastTimeOffset">Last time the Observable has been triggered.</param>
        /// <param name="timeSpan">The time Span.</param>
        /// <param name="scheduler">The scheduler.</param>
        /// <param name="rxLogger">The rx logger.</param>
        /// <returns>The resulting IObservable.</returns>
        public static IObservable<T> Trigger<T>(this IObservable<T> source, DateTime lastTimeOffset, TimeSpan timeSpan, IScheduler scheduler, IRxLogger rxLogger = null)
        {
            // A DateTime is converted to UTC before it is wrapped, so Kind Local and Kind Utc
            // values give the same instant.
            TimeScanner<T> timeScanner = new TimeScanner<T>(lastTimeOffset.ToUniversalTime(), timeSpan, scheduler);
            return InnerTriggerObservable(source, timeScanner, scheduler, rxLogger);
        }

        /// <summary>
        /// Trigger periodically an IObservable.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="lastTimeOffset">Last time the Observable has been triggered.</param>
        /// <param name="timeSpan">The time Span.</param>
        /// <param name="scheduler">The scheduler.</param>
        /// <param name="rxLogger">The rx logger.</param>
        /// <returns>The resulting IObservable.</returns>
        public static IObservable<T> Trigger<T>(this IObservable<T> source, DateTimeOffset lastTimeOffset, TimeSpan timeSpan, IScheduler scheduler, IRxLogger rxLogger = null)
        {
            TimeScanner<T> timeScanner = new TimeScanner<T>(lastTimeOffset, timeSpan, scheduler);
            return InnerTriggerObservable(source, timeScanner, scheduler, rxLogger);
        }

        /// <summary>
        /// Trigger periodically an IObservable.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="timeSpan">The time Span.</param>
        /// <param name="scheduler">The scheduler.</param>
        /// <param name="rxLogger">The rx logger.</param>
        /// <returns>The resulting IObservable.</returns>
        public static IObservable<T> Trigger<T>(this IObservable<T> source, TimeSpan timeSpan, IScheduler scheduler, IRxLogger rxLogger = null)
        {
            // With no last trigger time, the first value passes through at once.
            TimeScanner<T> timeScanner = new TimeScanner<T>(timeSpan, scheduler);
            return InnerTriggerObservable(source, timeScanner, scheduler, rxLogger);
        }

        /// <summary>
        /// Trigger periodically an IObservable.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="timeScanner">The time scanner.</param>
        /// <param name="scheduler">The scheduler.</param>
        /// <param name="rxLogger">The rx logger.</param>
        /// <returns>The resulting IObservable.</returns>
        private static IObservable<T> InnerTriggerObservable<T>(this IObservable<T> source, TimeScanner<T> timeScanner, IScheduler scheduler, IRxLogger rxLogger)
        {
            // Publish shares one subscription to the source among the merged branches inside the
            // selector.
            return source.Publish(xs =>
            {
                var delaySubject = new System.Reactive.Subjects.Subject<Unit>();
                var dateTimeOffset = timeScanner.LastTriggered.Add(timeScanner.TimeSpan);
                // A negative span means the given last trigger time plus the interval lies in the
                // past.
                var span = dateTimeOffset - scheduler.Now.ToUniversalTime();
                TraceTemplate.ProgramFlow($"dateTimeOffset: {dateTimeOffset} span: {span} initialOffset: {timeScanner.HasInitialOffset} lastTriggered: {timeScanner.LastTriggered}");
                IObservable<T> delay;
                // With a given last trigger time that is still in the future minus the span, the
                // first tick fires at LastTriggered + TimeSpan. Example: last trigger 10:00:00 and
                // a 5 s span mean a tick at 10:00:05. If that moment has already passed, no
                // initial tick is scheduled.
                if (timeScanner.HasInitialOffset && span >= TimeSpan.Zero)
                {
                    delay = Observable.Timer(dateTimeOffset, scheduler).Merge(delaySubject.AsObservable().SelectMany(_ => Observable.Timer(timeScanner.TimeSpan, scheduler)).Log(rxLogger, "innerDelay", scheduler: scheduler)).Select(__ => default(T)).Log(rxLogger, "delay", scheduler: scheduler);
                }
                else
                {
                    // Without an initial tick, timers start only after the first emission.
                    delay = delaySubject.AsObservable().SelectMany(_ => Observable.Timer(timeScanner.TimeSpan, scheduler)).Select(__ => default(T)).Log(rxLogger, "delay", scheduler: scheduler);
                }

                // A sentinel value for timer ticks. Update tells it apart from real values only by
                // its MaxValue timestamp, so no real timestamp may ever equal MaxValue.
                var triggerElement = new Timestamped<T>(default(T), DateTimeOffset.MaxValue);

                return xs
                    .Finally(() => delaySubject.OnCompleted())
                    .Timestamp(scheduler)
                    .Merge(delay.Select(_ => triggerElement), scheduler)
                    .Scan(timeScanner, (ts, sample) => ts.Update(sample))
                    .Where(scanner => scanner.IsTime)
                    .Select(scanner => scanner.Take())
                    .Do(obj => delaySubject.OnNext(Unit.Default))
                    .Log(rxLogger, "InnerTriggerObservable", scheduler: scheduler);
            });
        }

        /// <summary>
        /// The time scanner.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        private class TimeScanner<T>
        {
            /// <summary>
            /// The send first.
            /// </summary>
            private readonly bool sendFirst;

            /// <summary>
            /// Indicats if the sample has been taken.
            /// </summary>
            private bool sampleTaken;

            /// <summary>
            /// Initializes a new instance of the <see cref="TimeScanner{T}"/> class.
            /// </summary>
            /// <param name="timeSpan">The time span.</param>
            /// <param name="scheduler">The scheduler.</param>
            public TimeScanner(TimeSpan timeSpan, IScheduler scheduler)
            {
                TraceTemplate.ProgramFlow($"timeSpan: {timeSpan}");
                this.TimeSpan = timeSpan;
                this.Scheduler = scheduler;
                // sendFirst lets the very first real value through immediately. sampleTaken = true
                // means there is nothing pending to flush.
                this.sendFirst = true;
                this.sampleTaken = true;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="TimeScanner{T}"/> class.
            /// </summary>
            /// <param name="initialOffset">The intiial offset.</param>
            /// <param name="timeSpan">The time span.</param>
            /// <param name="scheduler">The scheduler.</param>
            public TimeScanner(DateTimeOffset initialOffset, TimeSpan timeSpan, IScheduler scheduler)
            {
                TraceTemplate.ProgramFlow($"initialOffset: {initialOffset} timeSpan: {timeSpan}");
                this.TimeSpan = timeSpan;
                this.Scheduler = scheduler;
                this.LastTriggered = initialOffset;
                this.HasInitialOffset = true;
                // With a given last trigger time, the first value waits for the interval measured
                // from that time.
                this.sendFirst = false;
                this.sampleTaken = true;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="TimeScanner{T}"/> class.
            /// </summary>
            /// <param name="lastTriggered">The relevant time from the sample.</param>
            /// <param name="lastSample">The sample.</param>
            /// <param name="isTime">Is it time?</param>
            private TimeScanner(DateTimeOffset lastTriggered, Timestamped<T> lastSample, bool isTime)
            {
                TraceTemplate.ProgramFlow($"lastTriggered: {lastTriggered} lastSample: {lastSample} isTime {isTime}");
                this.LastTriggered = lastTriggered;
                this.LastSample = lastSample;
                this.IsTime = isTime;
                this.sendFirst = false;
                // A state built here holds a sample that has not yet been taken, unless Update
                // marks it as already sent. Take() sets this flag to true after the value is emitted.
                this.sampleTaken = false;
            }

            /// <summary>
            /// Gets a value indicating whether has initial offset.
            /// </summary>
            public bool HasInitialOffset { get; }

            /// <summary>
            /// Gets a value indicating whether is time.
            /// </summary>
            public bool IsTime { get; }

            /// <summary>
            /// Gets the last sample.
            /// </summary>
            public Timestamped<T> LastSample { get; }

            /// <summary> 
            /// Gets the last triggered.
            /// </summary>
            public DateTimeOffset LastTriggered { get; }

            /// <summary>
            /// Gets the Scheduler.
            /// </summary>
            public IScheduler Scheduler { get; private set; }

            /// <summary>
            /// Gets the time span.
            /// </summary>
            public TimeSpan TimeSpan { get; private set; }

            /// <summary>
            /// The take.
            /// </summary>
            /// <returns>
            /// The <see cref="T"/>.
            /// </returns>
            public T Take()
            {
                TraceTemplate.ProgramFlow(nameof(this.Take));
                // Marks the held sample as sent, so a later timer tick does not send it again.
                this.sampleTaken = true;
                return this.LastSample.Value;
            }

            /// <summary>
            /// The update.
            /// </summary>
            /// <param name="sample">The sample.</param>
            /// <returns>
            /// The <see cref="TimeScanner{T}"/>.
            /// </returns>
            internal TimeScanner<T> Update(Timestamped<T> sample)
            {
                var now = this.Scheduler.Now;
                // Allows a 15 ms tolerance, so a value arriving just before a full interval has
                // passed still counts as due. Example: with a 1 s span, a value 985 ms after the
                // last trigger is sent at once.
                var timeElapsed = (now - this.LastTriggered) >= (this.TimeSpan - TimeSpan.FromMilliseconds(15));
                TraceTemplate.ProgramFlow($"timeElapsed: {timeElapsed} LastTriggered: {this.LastTriggered} sampleTaken: {this.sampleTaken} sampleTimestamp: {sample.Timestamp}");
                TimeScanner<T> result;
                // A timer tick is marked by a MaxValue timestamp and carries no real value. It
                // sends the held sample only if one is still untaken, and then restarts timing at
                // now. Without a held sample it keeps LastTriggered and emits nothing.
                if (sample.Timestamp == DateTimeOffset.MaxValue)
                {
                    TraceTemplate.ProgramFlow($"TriggerElement: sampleTaken {sampleTaken} timeElapsed {timeElapsed}");
                    // Because sampleTaken is mutable state on the instance that Scan holds, Take()
                    // must run before the next Update. That order is kept because Select runs
                    // synchronously right after Where.
                    result = this.sampleTaken ? new TimeScanner<T>(this.LastTriggered, this.LastSample, false) : new TimeScanner<T>(now, this.LastSample, true);
                    // A tick with nothing held keeps the sample marked as already sent.
                    result.sampleTaken = this.sampleTaken;
                }
                else
                {
                    TraceTemplate.ProgramFlow($"New Event: sampleTaken {sampleTaken} timeElapsed {timeElapsed}");
                    // A real value is sent at once on the very first value when there is no
                    // initial offset, or when the interval has elapsed. Otherwise it replaces the
                    // held sample and waits for the next timer tick.
                    result = this.sendFirst || timeElapsed ? new TimeScanner<T>(now, sample, true) : new TimeScanner<T>(this.LastTriggered, sample, false);
                }

                // The private constructor does not set TimeSpan or Scheduler, so they are copied
                // here. Without this, Update on the next step would read a null scheduler.
                result.TimeSpan = this.TimeSpan;
                result.Scheduler = this.Scheduler;
                return result;
            }
        }
    }
}
