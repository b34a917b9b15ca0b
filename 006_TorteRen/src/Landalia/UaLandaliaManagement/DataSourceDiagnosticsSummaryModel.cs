/*
 * Exposes an Enabled switch on a summary node that a client can write. Writing "Enabled" stores
 * the value and calls the OnEnabledChanged hook only when the value differs. Unlike the per-source
 * model, there is no parent flag and no GetValue override, so reads go through the base mapping.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;
using Timer = System.Threading.Timer;

namespace Landalia.UaLandaliaManagement
{
    /// <summary>
    /// A Diagnostic Summary Node for any Type of Diagnostic Counters (addresspace folders containing instances of DiagnosticsCounterModel)
    /// </summary>
    [UaTypeDefinition(NodeId = 1050, NamespaceUri = "http://landalia.com/UA/Management/")]
    public class DataSourceDiagnosticsSummaryModel : BaseObjectModel
    {
        public DataSourceDiagnosticsSummaryModel() : this(null)
        {
        }

        public DataSourceDiagnosticsSummaryModel(DataSourceDiagnosticsSummaryModel template)
            : base(template)
        {
            if (template != null)
            {
                // Only Enabled is carried over from the template.
                this.Enabled = template.Enabled;
            }
        }

        [UaInstanceDeclaration(NamespaceUri = "http://landalia.com/UA/Management/")]
        public bool Enabled { get; set; }

        public override bool SetValue(IMapperContext context, ModelMapping mapping, DataValue value)
        {
            if (mapping.BrowsePath[0].Name == "Enabled")
            {
                bool newValue = (bool)value.GetValue<bool>(false);

                // Rewriting the current value succeeds without raising the hook.
                if (this.Enabled == newValue)
                {
                    return true;
                }

                this.Enabled = newValue;

                // Event for custom update logic
                this.OnEnabledChanged();

                return true;
            }
            else
                return base.SetValue(context, mapping, value);
        }

        /// <summary>
        /// Carries no argument; overrides read Enabled for the new state.
        /// </summary>
        protected virtual void OnEnabledChanged()
        {
        }
    }
}
