/*
 * Describes a load as three bindings, Inertia, Mass and CenterOfMass, kept in the Properties
 * dictionary. One constructor leaves them empty for later assignment; the other fills them from
 * the fields of a named KRL structure variable.
 */
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Object;
using TorteRen.Framework.SourceProfiles;

namespace TorteRen.Framework.Components.KSS.MotionDevice
{
    public class LoadInfo : ComponentInfo
    {
        private static readonly KrlVariableSourceProfile KrlVarProfile = KrlVariableSourceProfile.Instance;

        public LoadInfo(string browseName) : base(browseName, browseName)
        {
        }

        public LoadInfo(IDataSourceRepository dsr, string browseName, string loadVarName) : base(browseName,
            browseName)
        {
            // If the KRL variable is not found, load is null and all three properties end up null.
            var load = dsr.GetBinding(KrlVarProfile.CreateAddress("@", loadVarName))?.MaskAccessLevel(AccessLevels.CurrentWrite);
            Inertia = load?.GetElementBinding("Inertia")?.MaskAccessLevel(AccessLevels.CurrentWrite);
            Mass = load?.GetElementBinding("Mass")?.MaskAccessLevel(AccessLevels.CurrentWrite);
            CenterOfMass = load?.GetElementBinding("CenterOfMass")?.MaskAccessLevel(AccessLevels.CurrentWrite);
        }

        public VariableBinding CenterOfMass
        {
            get => Properties.TryGetValue("CenterOfMass", out var binding) ? binding : null;
            // These setters store null as well, so the key exists even when the lookup failed; the
            // getter then returns null anyway.
            set => Properties["CenterOfMass"] = value;
        }

        public VariableBinding Inertia
        {
            get => Properties.TryGetValue("Inertia", out var binding) ? binding : null;
            set => Properties["Inertia"] = value;
        }

        public VariableBinding Mass
        {
            get => Properties.TryGetValue("Mass", out var binding) ? binding : null;
            set => Properties["Mass"] = value;
        }
    }
}
