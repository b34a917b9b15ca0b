/*
 * Writes variables singly or in batches, and the generic form also exposes its profile.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TorteRen.Framework.DataSource.Variable
{
    public interface IVariableWriter
    {
        Task WriteAsync(WriteParameter writeParameter);

        Task WriteAsync(IEnumerable<WriteParameter> writeParameters);
    }

    /// <summary>
    /// Unlike the reader, TProfile here is invariant.
    /// </summary>
    public interface IVariableWriter<TProfile> : IVariableWriter where TProfile : VariableSourceProfile
    {
        #region  Properties

        TProfile Profile { get; }

        #endregion
    }
}
