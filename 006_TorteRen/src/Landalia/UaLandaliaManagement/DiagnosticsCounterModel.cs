/*
 * Models a diagnostics counter as a UA object node with an Enabled switch and a StartTime.
 * Counting is considered active only while both its own Enabled flag and its parent folder's state
 * are true. IsActive and reads of "Enabled" both give that combined state. The ParentEnabled
 * setter and UA writes to "Enabled" call OnIsActiveStateChanged only when that state flips, and
 * subclasses read IsActive for the new value.
 */
using System;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace Landalia.UaLandaliaManagement
{
    [UaTypeDefinition(NodeId = 1052, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class DiagnosticsCounterModel : BaseObjectModel
    {
        /// <summary>
        /// Marked not-null but only set by the clock constructor; the template constructors leave
        /// it null, hence the DateTime.UtcNow fallback in GetValue.
        /// </summary>
        [NotNull]
        private readonly IClock clock;

        public DiagnosticsCounterModel() : this((DiagnosticsCounterModel)null)
        {
        }

        /// <summary>
        /// Defaults to true and is not copied from a template, so a copy's IsActive starts equal to
        /// its Enabled.
        /// </summary>
        private bool parentEnabled = true;

        public DiagnosticsCounterModel(DiagnosticsCounterModel template)
            : base(template)
        {
            // Copies Enabled and StartTime; a null template leaves them at false and DateTime's
            // default value.
            if (template != null)
            {
                Enabled = template.Enabled;
                StartTime = template.StartTime;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public bool Enabled { get; set; }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Rejects null, so instances built here always stamp values from the injected clock.
        /// </summary>
        public DiagnosticsCounterModel([NotNull] IClock clock)
        {
            if (clock == null)
            {
                throw new ArgumentNullException(nameof(clock));
            }

            this.clock = clock;
        }

        /// <summary>
        /// Same combined value that GetValue returns for Enabled.
        /// </summary>
        public bool IsActive => ParentEnabled && Enabled;

        public string Name { get; protected set; }

        public NodeId NodeId { get; set; }

        /// <summary>
        ///     Updates the parent folder's state.
        /// </summary>
        public bool ParentEnabled
        {
            get { return parentEnabled; }
            set
            {
                // An unchanged value skips the recomputation and the callback.
                if (parentEnabled == value)
                {
                    return;
                }

                // Example: Enabled true, parent going from true to false: old true, new false, so
                // OnIsActiveStateChanged fires and IsActive now reads false.
                var oldEnabledState = parentEnabled && Enabled;
                parentEnabled = value;
                var newEnabledState = parentEnabled && Enabled;
                if (newEnabledState != oldEnabledState)
                {
                    OnIsActiveStateChanged();
                }
            }
        }

        /// <summary>
        ///     Name of the data source the diagnostics result belongs to.
        /// </summary>
        public string SourceName { get; protected set; }

        /// <summary>
        /// Adds nothing to the base behaviour; the call is passed straight through.
        /// </summary>
        public override ModelHandle GetModelHandle(StringTable namespaceUris, object instance)
        {
            return base.GetModelHandle(namespaceUris, instance);
        }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            DataValue result;
            // Only the first browse path element selects the Enabled branch; StartTime and every
            // other child are served by the base mapping.
            if (mapping.BrowsePath[0].Name == "Enabled")
            {
                result = new DataValue(Enabled && parentEnabled, clock != null ? clock.UtcNow : DateTime.UtcNow);
            }
            else
            {
                result = base.GetValue(context, mapping);
            }

            return result;
        }

        public override bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            if (mapping.BrowsePath[0].Name == "Enabled")
            {
                // The bool is read with false passed as the default.
                bool newValue = value.GetValue<bool>(false);

                // Rewriting the current value returns success with no callback.
                if (this.Enabled == newValue)
                {
                    return true;
                }

                // Takes the combined state before and after the write so that only a real flip is
                // signalled.
                var oldEnabledState = parentEnabled && this.Enabled;
                this.Enabled = newValue;
                var newEnabledState = parentEnabled && this.Enabled;

                if (newEnabledState != oldEnabledState)
                {
                    OnIsActiveStateChanged();
                }

                // Any handled Enabled write is reported as successful, whether or not IsActive
                // changed.
                return true;
            }
            else
                return base.SetValue(context, mapping, value);
        }

        /// <summary>
        /// Override point called after the fields change; it gets no argument, so overrides should
        /// read IsActive for the new state. It does nothing here.
        /// </summary>
        protected virtual void OnIsActiveStateChanged()
        {
        }
    }
}
