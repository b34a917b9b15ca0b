/*
 * A variable source that resolves no addresses: Get returns null and Query yields nothing, once
 * each has rejected a null argument. The constructor wraps the given reader in a
 * NullMonitoringGroup, hands it to the base class along with the reader and writer, and logs a
 * warning.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using Log = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;

namespace TorteRen.Framework.NullObjects
{
    /// <summary>
    ///  The null-object for the <see cref="VariableSource{TProfile}"/>
    /// </summary>
    /// <typeparam name="TProfile">The profile type.</typeparam>
    [UsedImplicitly]
    public class NullVariableSource<TProfile> : VariableSource<TProfile> where TProfile : VariableSourceProfile, new()
    {
        /// <summary>
        /// The same reader backs both the monitoring group and direct reads, so monitored and
        /// polled values come from one source.
        /// </summary>
        public NullVariableSource(TProfile profile, IVariableReader<TProfile> reader, IVariableWriter<TProfile> writer)
            : base(profile, new NullMonitoringGroup<TProfile>(reader), reader, writer)
        {
            // Profile is read from the base class after the base constructor has run, and one
            // warning is logged per instance.
            Log.Warning($"The {nameof(NullVariableSource<TProfile>)} for {Profile} is used! If this is not intended, check your configuration.");
        }

        public override IDataInfo Get(DataAddress address)
        {
            // A null address is rejected before any lookup, so a null argument is not mistaken for
            // an unknown address.
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            return null;
        }

        /// <summary>
        /// Because this method uses yield, its body runs only when enumeration begins.
        /// </summary>
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            // This check therefore fires on the first MoveNext rather than when Query is called,
            // so passing a null start address throws only once the result is enumerated.
            if (startAddress == null)
            {
                throw new ArgumentNullException(nameof(startAddress));
            }

            // The sequence is empty for any valid start address, whatever maxDepth is.
            yield break;
        }
    }
}
