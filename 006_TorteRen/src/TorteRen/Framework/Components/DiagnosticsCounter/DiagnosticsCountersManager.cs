/*
 * Registers diagnostic data sources and their counters, builds counter models from persisted
 * settings, and announces each new source or counter as a job on an observable. RegisterCounter
 * adds a source model to DiagnosticsModel and enqueues a RegisterSourceJob only when that add
 * succeeds. It then creates each declared counter and enqueues an AddCounterJob for each new one.
 * The jobs pass through a ReplaySubject, so a subscriber that arrives after registration still
 * receives recent jobs. syncRegistration serializes registration and lookups on the shared summary
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.DiagnosticsCounter.ModelImplementation;
using TorteRen.Framework.Diagnostic;
using TorteRen.Framework.Diagnostic.Json;
using TorteRen.Framework.SourceProfiles;
using Landalia.Reactive.Logger;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using Range = NormeTra.UaBase.Range;

namespace TorteRen.Framework.Components.DiagnosticsCounter
{
    [UsedImplicitly]
    public class DiagnosticsCountersManager : IDiagnosticsCounterRepository
    {
        private readonly IClock clock;
        private readonly IDiagnosticCounterPersistence persistence;
        /// <summary>
        /// The buffer is bounded by count and by age: a late subscriber gets at most the last 500
        /// jobs from the past five minutes, replayed on the default scheduler.
        /// </summary>
        private readonly ISubject<IDiagnosticJob> jobs = new ReplaySubject<IDiagnosticJob>(500, TimeSpan.FromMinutes(5), Scheduler.Default);
        private readonly object syncRegistration = new object();

        public DiagnosticsCountersManager(IDiagnosticCounterPersistence persistence, IClock clock)
        {
            this.persistence = persistence;
            this.clock = clock;
            DiagnosticsModel = new LandaliaDataSourceDiagnosticsSummaryModel(persistence);

            // The last argument formats each job for the log as its kind, the profile display name
            // and the browse name.
            JobsObservable = jobs.AsObservable().Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, "diagCounterJobs", LogLevel.Verbose, null, job => $"{(job.AddCounter ? "Counter" : "Source")} {job.Profile.DisplayName} - {job.BrowseName}");
        }

        /// <summary>
        /// A source already in DiagnosticsModel is not announced again, but its counters are still
        /// processed. Names that are already registered return the existing counter, and counters
        /// whose model add fails are dropped from the result. Throws on a null profile.
        /// </summary>
        public ICounter[] RegisterCounter(SourceProfile profile, string description, params IDiagnosticsCounterRepository.CounterDeclaration[] counters)
        {
            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            lock (syncRegistration)
            {
                // Built on every call; it is announced only when DiagnosticsModel.Add returns
                // true.
                var model = new LandaliaDataSourceDiagnosticsModel(profile, persistence, clock);
                if (DiagnosticsModel.Add(model))
                {
                    var job = new RegisterSourceJob(profile, profile.DisplayName, model) { Description = description };
                    Enqueue(job);
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Register {profile.DisplayName}");
                }

                // ToArray forces the lazy Select to run while syncRegistration is still held.
                return counters
                    .Select(declaration => AddCounterInternal(profile, declaration.CounterType, declaration.Name, declaration.Description))
                    .Where(counter => counter != null)
                    .ToArray();
            }
        }

        /// <summary>
        /// An unknown source yields an empty sequence, not null; the model is fetched under the
        /// lock, but its Counters are enumerated after the lock is released.
        /// </summary>
        public IEnumerable<ICounter> GetCounters(SourceProfile profile)
        {
            LandaliaDataSourceDiagnosticsModel model;
            lock (syncRegistration)
            {
                model = DiagnosticsModel.Get(profile.DisplayName);
            }

            return model?.Counters.OfType<ICounter>() ?? Array.Empty<ICounter>();
        }

        /// <summary>
        /// Returns null for an unknown source, an unknown name, or a stored item that is not an
        /// ICounter.
        /// </summary>
        public ICounter GetCounter(SourceProfile profile, string name)
        {
            lock (syncRegistration)
            {
                return DiagnosticsModel.Get(profile.DisplayName)?.Get(name) as ICounter;
            }
        }

        public IObservable<IDiagnosticJob> JobsObservable { get; }
        internal LandaliaDataSourceDiagnosticsSummaryModel DiagnosticsModel { get; }

        /// <summary>
        /// Called under syncRegistration. Throws when the source model is absent; a duplicate name
        /// logs a warning and returns the existing counter without a job.
        /// </summary>
        private ICounter AddCounterInternal(SourceProfile profile, IDiagnosticsCounterRepository.CounterType counterType, string name, string description)
        {
            var model = DiagnosticsModel.Get(profile.DisplayName);
            if (model == null)
            {
                throw new InvalidOperationException($"The source {profile} is not registered!");
            }

            var oldCounter = model.Get(name);
            if (oldCounter != null)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning($"The counter {name} of {profile.DisplayName} was already registered!");
                return (ICounter)oldCounter;
            }

            var counter = CreateCounterInstance(profile, counterType, name);

            // A rejected add returns null, which RegisterCounter filters out, and no job is sent.
            if (!model.Add(name, (DiagnosticsCounterModel)counter))
            {
                return null;
            }

            var job = new AddCounterJob(profile, name, (DiagnosticsCounterModel)counter) { Description = description };
            Enqueue(job);

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Data($"Add {name} for {profile.DisplayName}");
            return counter;
        }

        private ICounter CreateCounterInstance(SourceProfile profile, IDiagnosticsCounterRepository.CounterType counterType, string name)
        {
            // Every counter type gets the same defaults when the entry is new: enabled, histogram
            // 300 to 5000, 20 bins, window 1000. A counter that is already persisted keeps its
            // stored values, and persistence throws if it holds no entry for the source.
            CounterParameter counterParameter = persistence.GetCounter(profile, name, true, new Range { Low = 300, High = 5000 }, 20, 1000);
            // An unknown counter type throws ArgumentOutOfRangeException.
            return counterType switch
            {
                IDiagnosticsCounterRepository.CounterType.AverageNumberOfOperations
                    => new LandaliaAverageNumberOfOperationsCounterModel(counterParameter, profile, persistence, clock),
                IDiagnosticsCounterRepository.CounterType.AggregationNumberOfOperations
                    => new LandaliaAggregationNumberOfOperationsCounterModel(counterParameter, profile, persistence, clock),
                IDiagnosticsCounterRepository.CounterType.AverageDeviations
                    => new LandaliaAverageDeviationsCounterModel(counterParameter, profile, persistence, clock),
                IDiagnosticsCounterRepository.CounterType.AggregationDeviations
                    => new LandaliaAggregationDeviationsCounterModel(counterParameter, profile, persistence, clock),
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Reaches live subscribers and the replay buffer alike.
        /// </summary>
        private void Enqueue(IDiagnosticJob job)
        {
            jobs.OnNext(job);
        }


        /// <summary>
        /// Common shape of both job kinds; AddCounter tells a subscriber whether to cast to
        /// AddCounterJob or RegisterSourceJob to reach the Model.
        /// </summary>
        public interface IDiagnosticJob
        {
            bool AddCounter { get; }

            string BrowseName { get; }
            string Description { get; }
            SourceProfile Profile { get; }
        }

        /// <summary>
        /// Announces a new source; RegisterCounter passes the profile display name as BrowseName.
        /// </summary>
        public class RegisterSourceJob : IDiagnosticJob
        {
            public RegisterSourceJob(SourceProfile profile, string browseName, LandaliaDataSourceDiagnosticsModel model)
            {
                Profile = profile;
                BrowseName = browseName;
                Model = model;
            }

            public SourceProfile Profile { get; }
            public bool AddCounter => false;
            public string BrowseName { get; }
            public string Description { get; set; }
            public LandaliaDataSourceDiagnosticsModel Model { get; }
        }

        /// <summary>
        /// Announces a new counter; BrowseName is the counter name.
        /// </summary>
        public class AddCounterJob : IDiagnosticJob
        {
            public AddCounterJob(SourceProfile profile, string browseName, DiagnosticsCounterModel model)
            {
                Profile = profile;
                BrowseName = browseName;
                Model = model;
            }

            public SourceProfile Profile { get; }
            public bool AddCounter => true;
            public string BrowseName { get; }
            public string Description { get; set; }
            public DiagnosticsCounterModel Model { get; }
        }
    }
}
