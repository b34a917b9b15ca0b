/*
 * Serves PROFINET identification variables to the framework by mapping each variable's address and
 * browse name onto a ProfinetCache entry. Both ReadAsync overloads run ReadIntern on a thread-pool
 * task. ReadIntern takes a station name from the address path, asks the cache to refresh it, and
 * picks one field of the returned CacheElement by browse name. Short addresses or an absent cache
 * yield the variable's initial value, while unknown names and exceptions become bad status codes
 * instead of thrown errors. WatchChanges supplies no change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using static TorteRen.Profinet.TraceModule;
using TorteRen.Profinet.UaPn;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;
using TorteRen.Core.Trace;

using NormeTra.UaBase;

namespace TorteRen.Profinet.DataSource
{
    [UsedImplicitly]
    public class ProfinetVariableReader : IVariableReader<ProfinetVariableSourceProfile>
    {
        private readonly ProfinetCache cache;
        private readonly IClock clock;

        /// <summary>
        /// Creates a new instance of <see cref="ProfinetVariableReader" />.
        /// </summary>
        public ProfinetVariableReader([NotNull] IClock clock, [NotNull] ProfinetCache cache)
        {
            this.clock = clock;
            this.cache = cache;
        }

        public ProfinetVariableSourceProfile Profile => ProfinetVariableSourceProfile.Instance;

        /// <inheritdoc />
        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            // Runs on the thread pool because ReadIntern can block on pings and on network I&M
            // reads inside ProfinetCache.Refresh.
            return Task.Run(() => ReadIntern(readParameter.VariableInfo, readParameter.CallerState));
        }

        /// <inheritdoc />
        public Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
        {
            // The reads happen inside this task, and the token is checked before each item.
            return Task.Run<IEnumerable<DataSourceValue>>(() => readParameters.Select(info =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                return ReadIntern(info.VariableInfo, info.CallerState);
            }).ToList(), cancellationToken);
        }

        /// <inheritdoc />
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            // Observable.Never emits nothing and never completes, so clients only get values by
            // reading.
            return Observable.Never<DataSourceValue>();
        }


        private DataSourceValue ReadIntern(IVariableInfo variableInfo, object callerState = null)
        {
            try
            {

                // Uri.Segments keeps the trailing slashes; for example "/PN/plc1/State" gives "/",
                // "PN/", "plc1/", "State", which is four segments.
                int stringLength = variableInfo.Address.Uri.Segments.Length;
                var adressComponents = variableInfo.Address.Uri.Segments;

                // With two segments or fewer there is no index 2 to use as a station name, so the
                // initial value is returned with the current clock time.
                if (stringLength <= 2 )
                {
                    return new DataSourceValue(variableInfo, new DataValue(variableInfo.InitialValue, clock.UtcNow), callerState);
                }
                else
                {
                    if (cache == null)
                    {
                        return new DataSourceValue(variableInfo, new DataValue(variableInfo.InitialValue, clock.UtcNow), callerState);
                    }

                    // The station name is tried at segment 2 first, with its trailing '/' removed,
                    // and at segment 1 when that lookup yields no Identification. The "?." also
                    // covers the null that Refresh returns if the entry disappears during the
                    // lookup.
                    CacheElement cacheElement = cache.Refresh(adressComponents[2].TrimEnd(new char[] { '/' }));
                    if (cacheElement?.Identification == null)
                    {
                        cacheElement = cache.Refresh(adressComponents[1].TrimEnd(new char[] { '/' }));
                    }

                    // A null result means an unknown browse name or a null element, and both are
                    // reported as BadInternalError.
                    var value = GetCacheElementValue(variableInfo.BrowseName, cacheElement);

                    if (value == null)
                    {
                        return new DataSourceValue(variableInfo, new DataValue(StatusCodes.BadInternalError), callerState);
                    }

                    // The Variant is typed from the variable's declared SourceDataType, not from
                    // the runtime type of the cached value.
                    var typeInfo = TypeInfo.Construct(variableInfo.SourceDataType);
                    // Variables are timestamped with clock.UtcNow, like initial values.
                    return new DataSourceValue(variableInfo, new DataValue(new Variant(value, typeInfo), clock.UtcNow), callerState);
                }
            }
            catch (StatusException e)
            {
                // A StatusException keeps its own status code; every other exception is reported
                // as BadInternalError.
                return new DataSourceValue(variableInfo, new DataValue(e.StatusCode), callerState);
            }
            catch (Exception)
            {
                return new DataSourceValue(variableInfo, new DataValue(StatusCodes.BadInternalError), callerState);
            }
        }

        /// <summary>
        /// Matches the browse name exactly against the listed names. Null strings and structures
        /// become empty values, so null comes back only for an unknown name or a null element. For
        /// any name other than State, a null Identification throws here, and ReadIntern turns that
        /// into BadInternalError.
        /// </summary>
        private object GetCacheElementValue(string name, CacheElement cacheElement)
        {
            if (cacheElement == null)
            {
                return null;
            }

            return name switch
            {
                "State" => cacheElement.State,
                "Date" => cacheElement.Identification.Date,
                "Descriptor" => cacheElement.Identification.Descriptor ?? string.Empty,
                "HardwareRevision" => cacheElement.Identification.HardwareRevision ?? string.Empty,
                "IM5" => cacheElement.Identification.IM5 ?? new PnI_M5Data(),
                "IMSupported" => cacheElement.Identification.IMSupported,
                "OrderId" => cacheElement.Identification.OrderId ?? string.Empty,
                "ProfileId" => cacheElement.Identification.ProfileId,
                "ProfileSpecificType" => cacheElement.Identification.ProfileSpecificType,
                "RevisionCounter" => cacheElement.Identification.RevisionCounter,
                "SerialNumber" => cacheElement.Identification.SerialNumber ?? "",
                "Signature" => cacheElement.Identification.Signature ?? ByteString.Null,
                "SoftwareRevision" => cacheElement.Identification.SoftwareRevision ?? string.Empty,
                "TagFunction" => cacheElement.Identification.TagFunction ?? string.Empty,
                "TagLocation" => cacheElement.Identification.TagLocation ?? string.Empty,
                "VendorId" => cacheElement.Identification.VendorId,
                "Version" => cacheElement.Identification.Version ?? string.Empty,
                _ => null
            };
        }
    }
}
