using System;
using System.Collections.Concurrent;
using TorteRen.Framework.Diagnostic;
using Landalia.UaLandaliaManagement;

namespace TorteRen.Framework.Components.DiagnosticsCounter.ModelImplementation
{
    /// <summary>
    /// Landalia data source diagnostics summary model.
    /// </summary>
    public sealed class LandaliaDataSourceDiagnosticsSummaryModel : DataSourceDiagnosticsSummaryModel
    {
        /// <summary>
        /// Concurrent dictionary of data source diagnostics model.
        /// </summary>
        private readonly ConcurrentDictionary<string, LandaliaDataSourceDiagnosticsModel> dataSources =
            new ConcurrentDictionary<string, LandaliaDataSourceDiagnosticsModel>();

        /// <summary>
        /// Instance of the repository persistence.
        /// </summary>
        private readonly IDiagnosticCounterPersistence persistence;


        /// <summary>
        /// Constructor of the <see cref="LandaliaDataSourceDiagnosticsSummaryModel"/> class.
        /// </summary>
        /// <param name="persistence">Instance of the repository persistence.</param>
        public LandaliaDataSourceDiagnosticsSummaryModel(IDiagnosticCounterPersistence persistence)
        {
            this.persistence = persistence ?? throw new ArgumentNullException(nameof(persistence));
            var summaryParameter = persistence
                .GetDataSourceSummery(false);

            Enabled = summaryParameter.Enabled;
        }


        /// <summary>
        /// Adds the new data source diagnostics model to the dictionary.
        /// </summary>
        /// <param name="model">Data source diagnostics model.</param>
        /// <returns>Returns true if the item was successfully added.</returns>
        public bool Add(LandaliaDataSourceDiagnosticsModel model)
        {
            // Data sources are keyed by display name, which is also the key used by Get with a
            // profile; a second source with the same name is rejected.
            var result = dataSources.TryAdd(model.Name, model);
            if (result)
            {
                model.ParentEnabled = Enabled;
            }

            return result;
        }

        /// <summary>
        /// Gets the data source diagnostics model from the directory by name.
        /// </summary>
        /// <param name="name">Name of the data source profile.</param>
        /// <returns>Instance of the class LandaliaDataSourceDiagnosticsModel.</returns>
        public LandaliaDataSourceDiagnosticsModel Get(string name)
        {
            // An unknown name leaves model at its default, so null is returned.
            dataSources.TryGetValue(name, out var model);
            return model;
        }

        /// <summary>
        /// Gets the data source diagnostics model from the directory
        /// by source profile.
        /// </summary>
        /// <param name="profile">Instance of the SourceProfile class.</param>
        /// <returns>Instance of the class LandaliaDataSourceDiagnosticsModel.</returns>
        public LandaliaDataSourceDiagnosticsModel Get(SourceProfile profile)
        {
            dataSources.TryGetValue(profile.DisplayName, out var model);
            return model;
        }


        /// <summary>
        /// Activates all data source diagnostics models in the dictionary.
        /// </summary>
        protected override void OnEnabledChanged()
        {
            base.OnEnabledChanged();
            // Persist first, then propagate the state to every registered data source.
            persistence.UpdateDataSourceSummary(Enabled);

            foreach (var model in dataSources.Values)
            {
                model.ParentEnabled = Enabled;
            }
        }
    }
}
