/*
 * Cache contract for a variable source profile. GetOrCreate returns a value for each read
 * parameter and takes the factory that produces it, either singly or as a cancellable batch.
 * Update stores a new value for a variable and Remove drops it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.DataSource.Variable
{
    public interface IReaderWriterCache<TSource> where TSource : VariableSourceProfile
    {
        Task<DataSourceValue> GetOrCreate(ReadParameter readParameter, Func<ReadParameter, Task<DataSourceValue>> createItem);

        Task<IEnumerable<DataSourceValue>> GetOrCreate(IEnumerable<ReadParameter> variableInfos, CancellationToken cancellationToken,
            Func<IEnumerable<ReadParameter>, CancellationToken, Task<IEnumerable<DataSourceValue>>> createItem);

        void Remove(IVariableInfo variableInfo);
        void Update(IVariableInfo variableInfo, DataSourceValue dataValue);
    }
}
