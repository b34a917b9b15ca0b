/*
 * Exposes one registry value as a readable and writable variable whose initial value and type info
 * come from the value passed in when the info is built.
 */
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.Windows.Registry
{
    /// <summary>
    /// A registry value as a variable of the value's type.
    /// </summary>
    public class RegistryVariableDataInfo : VariableDataInfo<WinRegistrySourceProfile>
    {
        public RegistryVariableDataInfo(DataAddress address, IVariableReader reader, IVariableWriter writer, object value)
            : base(address, WinRegistrySourceProfile.Instance, (IVariableReader<WinRegistrySourceProfile>)reader,
                (IVariableWriter<WinRegistrySourceProfile>)writer, AccessLevels.CurrentReadOrWrite, new Variant(value, TypeInfo.Construct(value)))
        {
            // The runtime type of that value, e.g. string for a REG_SZ value or int for a
            // REG_DWORD value.
            SourceDataType = value.GetType();
        }
    }
}
