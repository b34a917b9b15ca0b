/*
 * Describes one PROFINET variable for the data framework. It binds the variable's address to the
 * shared ProfinetVariableSourceProfile, reader and writer, and records SourceDataType, which the
 * reader uses to type the values it returns.
 */
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;

using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Profinet.DataSource
{
    internal class ProfinetVariableInfo : VariableDataInfo<ProfinetVariableSourceProfile>
    {
        public ProfinetVariableInfo([NotNull] DataAddress address, [NotNull] IVariableReader<ProfinetVariableSourceProfile> reader, [NotNull] IVariableWriter<ProfinetVariableSourceProfile> writer, AccessLevels accessLevels, System.Type dataType)
            : base(address, ProfinetVariableSourceProfile.Instance, reader, writer, accessLevels, Variant.Null)
        {
            // The initial value is Variant.Null, so the caller has to supply the type.
            SourceDataType = dataType;
        }

        public ProfinetVariableInfo([NotNull] DataAddress address, [NotNull] IVariableReader<ProfinetVariableSourceProfile> reader, [NotNull] IVariableWriter<ProfinetVariableSourceProfile> writer, AccessLevels accessLevels, Variant initialValue)
            : base(address, ProfinetVariableSourceProfile.Instance, reader, writer, accessLevels, initialValue)
        {
            // The type is derived from both the data type and the value rank of the initial value.
            SourceDataType = TypeUtils.GetSystemType(initialValue.DataType, initialValue.ValueRank);
        }
    }
}
