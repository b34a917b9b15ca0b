/*
 * Variable data item that binds a typed reader and writer to an address, with its access levels
 * given by the caller and its minimum sampling interval taken from the variable profile.
 */
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using JetBrains.Annotations;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataInfo.Variable
{
    public class VariableDataInfo<TProfile> : VariableDataInfoBase where TProfile : VariableSourceProfile
    {
        public VariableDataInfo(DataAddress address, TProfile variableSourceProfile,
            IVariableReader<TProfile> reader, IVariableWriter<TProfile> writer,
            AccessLevels accessLevels, Variant initialValue)
            : base(address, variableSourceProfile, initialValue)
        {
            Reader = reader ?? throw new System.ArgumentNullException(nameof(reader));
            Writer = writer ?? throw new System.ArgumentNullException(nameof(writer));
            AccessLevel = accessLevels;
            // Profile is already set by the base constructor at this point, so the interval comes
            // from the profile passed in.
            InternalMinimumSamplingInterval = ((VariableSourceProfile)Profile).MinimumSamplingInterval;
        }

        public sealed override IVariableReader Reader { get; protected set; }

        protected sealed override IVariableWriter Writer { get; set; }
    }
}
