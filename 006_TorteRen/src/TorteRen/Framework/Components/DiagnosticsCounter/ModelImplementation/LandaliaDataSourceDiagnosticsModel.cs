using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using TorteRen.Core.Time;
using TorteRen.Framework.Diagnostic;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.DiagnosticsCounter.ModelImplementation
{
    /// <summary>
    /// Landalia data source diagnostics model.
    /// </summary>
    public sealed class LandaliaDataSourceDiagnosticsModel : DataSourceDiagnosticsModel
    {
        /// <summary>
        /// Concurrent dictionary of counters.
        /// </summary>
        private readonly ConcurrentDictionary<string, DiagnosticsCounterModel> counters =
            new ConcurrentDictionary<string, DiagnosticsCounterModel>();

        /// <summary>
        /// Instance of the repository persistence.
        /// </summary>
        private IDiagnosticCounterPersistence Persistence { get; }

        /// <summary>
        /// Information about the source profile.
        /// </summary>
        private SourceProfile Profile { get; }


        /// <summary>
        /// Constructor of the <see cref="LandaliaDataSourceDiagnosticsModel"/> class.
        /// </summary>
        /// <param name="profile">Source profile information.</param>
        /// <param name="repositoryPersistence">Instance of the repository persistence.</param>
        /// <param name="clock">Instance of the clock service.</param>
        public LandaliaDataSourceDiagnosticsModel(SourceProfile profile,
            IDiagnosticCounterPersistence repositoryPersistence, IClock clock)
            : base(clock)
        {
            Profile = profile ?? throw new ArgumentNullException(nameof(profile));
            Persistence = repositoryPersistence
                          ?? throw new ArgumentNullException(nameof(repositoryPersistence));
            // The display name doubles as the key used by the summary model to find this data
            // source.
            Name = profile.DisplayName ?? throw new ArgumentNullException(nameof(profile.DisplayName));

            // The stored enabled state of this data source and of the summary are read at
            // construction, so the counters start in the persisted state.
            var parameter = repositoryPersistence
                .GetDataSource(profile, true);
            var summaryParameter = repositoryPersistence
                .Restore();

            Enabled = parameter.Enabled;
            ParentEnabled = summaryParameter.Enabled;
        }


        /// <summary>
        /// Diagnostic counters.
        /// </summary>
        public ICollection<DiagnosticsCounterModel> Counters => counters.Values;

        /// <summary>
        /// NodeId of this object.
        /// </summary>
        public NodeId NodeId { get; set; }


        /// <summary>
        /// Adds the new diagnostic counter to the dictionary.
        /// </summary>
        /// <param name="counter">Diagnostics counter.</param>
        /// <returns>Returns true if the counter was successfully created.</returns>
        public bool Add(DiagnosticsCounterModel counter)
        {
            // The counter is keyed by its own name; a duplicate name returns false and the
            // existing counter is kept.
            return Add(counter.Name, counter);
        }

        /// <summary>
        /// Adds the new diagnostic counter to the dictionary.
        /// </summary>
        /// <param name="name">Name of the diagnostic counter.</param>
        /// <param name="counter">Diagnostics counter.</param>
        /// <returns>Returns true if the counter was successfully created.</returns>
        public bool Add(string name, DiagnosticsCounterModel counter)
        {
            if (!counters.TryAdd(name, counter))
            {
                return false;
            }

            // The parent flag is set only after a successful add, so a rejected duplicate leaves
            // its state untouched.
            counter.ParentEnabled = Enabled;
            return true;
        }

        /// <summary>
        ///  Gets the diagnostics counter from the directory.
        /// </summary>
        /// <param name="name">Name of the diagnostic counter.</param>
        /// <returns>Instance of the DiagnosticsCounterModel class.</returns>
        public DiagnosticsCounterModel Get(string name)
        {
            // An unknown name yields null rather than throwing.
            return counters.TryGetValue(name, out var diagnosticsCounterModel)
                ? diagnosticsCounterModel
                : null;
        }


        /// <summary>
        /// Activates the diagnostic counters in the dictionary.
        /// </summary>
        /// <param name="enabled">Status to activate.</param>
        protected override void OnEnabledChanged(bool enabled)
        {
            base.OnEnabledChanged(enabled);
            // The new state is persisted before it is pushed to the counters.
            Persistence.UpdateDataSource(Profile, enabled);

            // Counters added later get the current state through Add, so only existing counters
            // need updating here.
            foreach (var counter in Counters)
            {
                counter.ParentEnabled = enabled;
            }
        }


        /// <summary>
        /// Converts the number of requested data entries per iteration.
        /// </summary>
        public static readonly EUInformation ReadsPerIterationUnit = new EUInformation
        {
            Description = "Reads per Iteration",
            DisplayName = "reads/Iter",
            NamespaceUri = "http://landalia.com/UA/Units/Counter",
            UnitId = 1
        };
    }
}
