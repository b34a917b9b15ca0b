/*
 * Exposes an on/off switch for diagnostics generation of a data source as a UA object node,
 * combining its own Enabled flag with the enabled state of its parent folder. Reads of "Enabled"
 * return the combined state Enabled && ParentEnabled. Both the UA write path and the ParentEnabled
 * setter call OnEnabledChanged only when that combined state flips.
 */
using System;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using NormeTra.UaBase;
using NormeTra.UaServer;
using Timer = System.Threading.Timer;

namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// Diagnostic Properties Node to turn on/off diagnostics generation of any backend DataSource (addresspace folders containing this node)
    /// </summary>
    [UaTypeDefinition(NodeId = 1051, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class DataSourceDiagnosticsModel : BaseObjectModel
    {
        /// <summary>
        /// Optional time source for value timestamps; the public constructors leave it null, so
        /// GetValue then falls back to DateTime.UtcNow.
        /// </summary>
        private readonly IClock clock;

        public DataSourceDiagnosticsModel() : this((DataSourceDiagnosticsModel)null)
        {
        }

        /// <summary>
        /// Starts true so a fresh node's combined state equals Enabled alone; the template
        /// constructor does not copy it.
        /// </summary>
        private bool parentEnabled = true;

        public DataSourceDiagnosticsModel(DataSourceDiagnosticsModel template)
            : base(template)
        {
            // Only Enabled is copied from the template; a null template leaves Enabled at false.
            if (template != null)
            {
                this.Enabled = template.Enabled;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Rejects null, so instances built this way always take timestamps from the injected
        /// clock.
        /// </summary>
        protected DataSourceDiagnosticsModel([NotNull] IClock clock)
        {
            if (clock == null)
            {
                throw new ArgumentNullException(nameof(clock));
            }

            this.clock = clock;
        }

        public string Name { get; protected set; }

        /// <summary>
        ///     Updates the parent folder's state.
        /// </summary>
        public bool ParentEnabled
        {
            get { return parentEnabled; }
            set
            {
                // Setting the same value is a no-op and raises nothing.
                if (parentEnabled == value)
                {
                    return;
                }

                // Example: with Enabled false, switching the parent from true to false gives old
                // false and new false, so no notification is raised.
                var oldEnabledState = this.parentEnabled && Enabled;
                this.parentEnabled = value;
                var newEnabledState = this.parentEnabled && Enabled;
                if (newEnabledState != oldEnabledState)
                {
                    OnEnabledChanged(newEnabledState);
                }
            }
        }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // Only the first browse path element is compared; any other name goes to the base
            // mapping.
            if (mapping.BrowsePath[0].Name == "Enabled")
            {
                // Reports the combined state, so a client reading Enabled sees false while the
                // parent is disabled even if this node's own flag is true.
                return new DataValue(Enabled && parentEnabled, clock != null ? clock.UtcNow : DateTime.UtcNow);
            }
            else
                return base.GetValue(context, mapping);
        }

        public override bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            if (mapping.BrowsePath[0].Name == "Enabled")
            {
                // The bool is read with false passed as the default.
                bool newValue = value.GetValue<bool>(false);

                // Writing the current value succeeds without notifying.
                if (this.Enabled == newValue)
                {
                    return true;
                }

                // Example: parent disabled, Enabled false, write true: old and new combined states
                // are both false, so OnEnabledChanged is not called now; it fires later when
                // ParentEnabled turns true.
                var oldEnabledState = this.parentEnabled && Enabled;
                this.Enabled = newValue;
                var newEnabledState = this.parentEnabled && Enabled;

                if (newEnabledState != oldEnabledState)
                {
                    OnEnabledChanged(newEnabledState);
                }

                return true;
            }
            else
                return base.SetValue(context, mapping, value);
        }

        /// <summary>
        /// Hook for subclasses, called with the new combined state after the field has already been
        /// updated; does nothing here.
        /// </summary>
        protected virtual void OnEnabledChanged(bool enabled)
        {
        }
    }
}
