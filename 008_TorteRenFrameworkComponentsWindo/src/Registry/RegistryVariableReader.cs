/*
 * Reads registry values for the registry source on thread-pool tasks. ReadIntern opens the key
 * named by the address path read-only through RegistryAccessor, fetches the value named by the
 * fragment and stamps it with the injected clock. Batched reads go one by one into a list in
 * parameter order. WatchChanges never emits, so a changed value shows only on the next read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Win32;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.Registry
{
    /// <summary>
    /// Reads registry values (key = address path, value = fragment); the values are polled, never pushed.
    /// </summary>
    [UsedImplicitly]
    public class RegistryVariableReader : IVariableReader<WinRegistrySourceProfile>
    {
        /// <summary>
        /// Supplies the timestamp of each successful read.
        /// </summary>
        private readonly IClock clock;

        public RegistryVariableReader(IClock clock)
        {
            this.clock = clock;
        }

        public WinRegistrySourceProfile Profile => WinRegistrySourceProfile.Instance;

        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            return Task.Run(() => ReadIntern(readParameter));
        }

        public Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
        {
            return Task.Run<IEnumerable<DataSourceValue>>(() => readParameters.Select(ReadIntern).ToList(), cancellationToken);
        }

        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            return Observable.Never<DataSourceValue>();
        }

        /// <summary>A key or value that does not exist (any more) reads BadNotReadable.</summary>
        private DataSourceValue ReadIntern(ReadParameter readParameter)
        {
            var address = readParameter.VariableInfo.Address;
            Profile.VerifyAddress(address);
            object value;
            // Opened read-only; a null key, for an unknown hive or a missing key, leaves value
            // null.
            using (RegistryKey key = RegistryAccessor.GetKey(address.NormalizedLocalPath, false))
            {
                value = key?.GetValue(address.Fragment);
            }

            // Only a successful read takes clock.UtcNow; a missing value gives BadNotReadable
            // without a timestamp.
            var dataValue = value == null
                ? new DataValue(StatusCodes.BadNotReadable)
                : new DataValue(new Variant(value, TypeInfo.Construct(value)), clock.UtcNow);
            return new DataSourceValue(readParameter.VariableInfo, dataValue, readParameter.CallerState);
        }
    }
}
