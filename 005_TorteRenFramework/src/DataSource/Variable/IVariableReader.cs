/*
 * Reads variables singly or as a cancellable batch, and WatchChanges gives one observable stream
 * of values for a set of variables.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.DataSource.Variable
{

    public interface IVariableReader
    {

        Task<DataSourceValue> ReadAsync(ReadParameter readParameter);
        IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos);
        Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Covariant in TProfile, so a reader of a derived profile also serves as a reader of its base
    /// profile.
    /// </summary>
    public interface IVariableReader<out TProfile>:IVariableReader where TProfile: VariableSourceProfile
    {
        #region  Properties

        TProfile Profile { get; }

        #endregion
    }
}
