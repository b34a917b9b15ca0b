/*
 * Lets code push values of type T into a variable, keeping the latest one in a BehaviorSubject
 * that reads and change watchers share. The constructor seeds the subject from the variable info's
 * initial value, or with a bad status code when there is none, so a read before any push still
 * returns a value. Each OnNext overload narrows down to a timestamped DataValue that replaces the
 * current one. Disposing completes the subject, which ends the watch stream.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;

namespace TorteRen.Framework.Binding
{
    public class PushBinding<T> : VariableBinding
    {

        private readonly IClock clock;
        /// <summary>
        /// Built once per closed type T and reused for every pushed value.
        /// </summary>
        private static readonly TypeInfo TypeInfo = TypeInfo.Construct(typeof(T));
        private readonly BehaviorSubject<DataValue> subject;
        /// <summary>
        /// Cached on first use so every watcher shares one sampled pipeline.
        /// </summary>
        private IObservable<DataSourceValue> watchChanges;

        public PushBinding(string browseName, IClock clock, IVariableInfo variableInfo) : base(variableInfo)
        {
            this.clock = clock;
            UpdateType = UpdateType.ExternalPush;
            AbsoluteName = new AbsoluteName(browseName);
            DataValue initialDataValue;

            if (!variableInfo.InitialValue.IsNull)
            {
                initialDataValue = new DataValue(InnerVariableInfo.InitialValue);
                initialDataValue.StatusCode = new StatusCode(0x40920000);
            }
            else
            {
                initialDataValue = new DataValue(new StatusCode(0x80320000));
            }

            subject = new BehaviorSubject<DataValue>(initialDataValue);
        }

        public void OnNext(T value)
        {
            // Without an explicit time, the source timestamp comes from the injected clock.
            OnNext(value, clock.UtcNow);
        }

        public void OnNext(T value, DateTime sourceTime)
        {
            OnNext(new Variant(value, TypeInfo), sourceTime);
        }

        public void OnNext(Variant value, DateTime sourceTime)
        {
            subject.OnNext(new DataValue(value, sourceTime));
        }

        /// <summary>
        /// Returns the subject's current value synchronously; maxAge is not consulted.
        /// </summary>
        public override Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge)
        {
            return Task.FromResult(new DataSourceValue(InnerVariableInfo, subject.Value, callerState));
        }

        public override IObservable<DataSourceValue> WatchChanges()
        {
            // Sample emits only the newest value in each MinimumSamplingInterval. With a 100 ms
            // interval, pushes at 10, 20 and 30 ms yield just the 30 ms value at the tick, and an
            // interval with no push emits nothing. Each emitted value is logged at debug level
            // under the variable's address.
            return watchChanges ??=
                subject.AsObservable()
                       .Sample(MinimumSamplingInterval, DefaultScheduler.Instance)
                       .Select(value => new DataSourceValue(InnerVariableInfo, value, null))
                       .Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, $"watchChanges_{InnerVariableInfo.Address}", LogLevel.Debug, null,
                            value => value.DataValue.WrappedValue.ToString(), null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                subject.OnCompleted();
            }
            base.Dispose(disposing);
        }

    }
}
