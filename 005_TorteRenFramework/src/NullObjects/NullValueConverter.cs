using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.Framework.NullObjects
{
    /// <summary>
    /// The Null-Object for an <see cref="IValueConverter{TProfile}"/>.
    /// </summary>
    [UsedImplicitly]
    public class NullValueConverter<TProfile> : IValueConverter<TProfile> where TProfile : VariableSourceProfile
    {
        /// <summary>
        ///  Converts a <see cref="WriteParameter"/> to its representation as string array.
        /// </summary>
        /// <param name="writeParams">The write parameter to convert.</param>
        /// <returns>Always an empty array.</returns>
        public string[] ConvertToString(WriteParameter writeParams)
        {
            // An empty array, not null, so callers can enumerate the result without a check.
            return new string[0];
        }

        /// <summary>
        /// Converts a string value to a <see cref="DataValue"/>.
        /// </summary>
        /// <param name="variableInfo">The variable info.</param>
        /// <param name="rawValue">The value to convert.</param>
        /// <returns>A <see cref="DataValue"/> with a <see cref="Variant.Null"/> value.</returns>
        public DataValue ConvertToDataValue(IVariableInfo variableInfo, string rawValue)
        {
            // A DataValue holding Variant.Null; rawValue and variableInfo are ignored.
            return new DataValue(Variant.Null);
        }

        /// <summary>
        /// Converts an array value to a string array.
        /// </summary>
        /// <param name="variableInfo">The variable info.</param>
        /// <param name="value">The array value to convert.</param>
        /// <returns>Always an empty array.</returns>
        public string[] ConvertArrayElementToString(IVariableInfo variableInfo, Variant value)
        {
            // Empty array, never null; the value is ignored.
            return new string[0];
        }

        /// <inheritdoc />
        public string[] ConvertPropertyToString(IVariableInfo variableInfo, Variant value, string fullName)
        {
            // Empty array, never null; the property name and value are ignored.
            return new string[0];
        }
    }
}
