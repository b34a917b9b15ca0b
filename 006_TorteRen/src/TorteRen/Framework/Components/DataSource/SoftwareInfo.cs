using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo.Object;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;
using ObjectTypeIds = Landalia.UaLandaliaManagement.ObjectTypeIds;

namespace TorteRen.Framework.Components.DataSource
{
    /// <summary>
    /// Software information.
    /// </summary>
    public class SoftwareInfo : ComponentInfo
    {
        /// <summary>
        /// Constructor of the <see cref="SoftwareInfo"/> class.
        /// </summary>
        public SoftwareInfo(string name)
            : base(name, name)
        {
        }

        /// <summary>
        /// Gets the component type.
        /// </summary>
        /// <returns>Expanded node identifier of the component type.</returns>
        public override ExpandedNodeId GetComponentType() => ObjectTypeIds.LandaliaSoftwareType;


        /// <summary>
        /// Description of the software.
        /// </summary>
        public VariableBinding Description
        {
            // Description is kept in Properties while the other bindings use Parameter; an unset
            // binding reads as null.
            get => Properties.TryGetValue(nameof(Description), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                // Null assignments are ignored, so an existing binding stays in place.
                if (value != null)
                {
                    Properties[nameof(Description)] = value;
                }
            }
        }

        /// <summary>
        /// The date and time that this software was installed on the system.
        /// </summary>
        public VariableBinding InstallationDate
        {
            get => Parameter.TryGetValue(nameof(InstallationDate), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    Parameter[nameof(InstallationDate)] = value;
                }
            }
        }

        /// <summary>
        /// Indicator whether the software is integrated part of the robot or external
        /// software.
        /// </summary>
        public VariableBinding InstalledIntegrated
        {
            get => Parameter.TryGetValue(nameof(InstalledIntegrated), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    Parameter[nameof(InstalledIntegrated)] = value;
                }
            }
        }

        /// <summary>
        /// Date the software was released.
        /// </summary>
        public VariableBinding ReleaseDate
        {
            get => Parameter.TryGetValue(nameof(ReleaseDate), out var variableBinding)
                ? variableBinding
                : null;
            set
            {
                if (value != null)
                {
                    Parameter[nameof(ReleaseDate)] = value;
                }
            }
        }
    }
}
