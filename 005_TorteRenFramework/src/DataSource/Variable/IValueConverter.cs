/*
 * Converts a raw string to a DataValue for a variable, and a write request into strings.
 */
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource.Variable
{
    public interface IValueConverter<TProfile> where TProfile : VariableSourceProfile
    {
        DataValue ConvertToDataValue(IVariableInfo variableInfo, string rawValue);

        string[] ConvertToString(WriteParameter writeParameter);
    }
}
