/*
 * Exposes Windows event logs as a data source. Get matches an address fragment against the log
 * names of an EventLogSession and returns one info object, or null after a warning. Query turns
 * the address path into a provider-name prefix, reads each matching provider's metadata, and
 * builds one info object per log link. Structure watching checks its arguments but returns a
 * stream that never emits. All injected dependencies are passed unchanged into every info object
 * created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using JetBrains.Annotations;
using TorteRen.Core;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Event;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.Windows.EventLog
{
    [UsedImplicitly]
    public class WinEventDataSource : EventDataSource<WinEventSourceProfile>
    {
        private readonly IClock clock;
        private readonly IKxrResourceManager kxrResourceManager;
        private readonly ITelbeliaUserAccessManager userAccessManager;
        private readonly NormeTra.UaServer.ServerManager manager;

        public WinEventDataSource([NotNull] IKxrResourceManager kxrResourceManager, [NotNull] IClock clock,
            [NotNull] ITelbeliaUserAccessManager userAccessManager, NormeTra.UaServer.ServerManager manager)
            : base(WinEventSourceProfile.Instance)
        {
            this.kxrResourceManager = kxrResourceManager ?? throw new ArgumentNullException(nameof(kxrResourceManager));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.userAccessManager = userAccessManager ?? throw new ArgumentNullException(nameof(userAccessManager));
            // Unlike the three dependencies above, manager is stored without a null check and
            // forwarded as is to each info object.
            this.manager = manager;
        }

        public override IDataInfo Get(DataAddress start)
        {
            var s = new EventLogSession();
            // The fragment must equal a log name exactly under string.Equals; the first equal name
            // is used.
            var logName =
                s.GetLogNames().FirstOrDefault(d => start.Fragment.Equals(d));

            if (!string.IsNullOrEmpty(logName))
            {
                return new WinEventDataDataInfo(start, kxrResourceManager, clock,logName, userAccessManager, manager);
            }

            LandaliaLoggerTemplate<TraceModule.ModuleInfo>
                .Warning("Wrong address for winEvents. LogName " + start.Fragment + " not found");
            return null;
        }

        public override IEnumerable<IDataInfo> Query(DataAddress startAddress,
            int maxDepth)
        {
            // Provider names use dashes where addresses use slashes, so a path "a/b" becomes the
            // prefix "a-b".
            var path = startAddress.NormalizedLocalPath.Replace("/", "-");

            // WinEvents Properties/Metadata contains SubDirectories (LogLinks) that are not interesting getting all the EventLogNames
            var names = new EventLogSession().GetProviderNames().Where(d => d.StartsWith(path)).ToList();


            var items = new List<WinEventDataDataInfo>();
            foreach (var provider in names)
            {
                // get provider Metadata
                var pm = new ProviderMetadata(provider);

                // Each log link yields its own info object, so one provider can contribute several
                // entries, or none if it has no links.
                items.AddRange(pm.LogLinks.Select(metaDataLogLink =>
                new
                {
                    metaDataLogLink,
                    adr = new DataAddress(new Uri(Profile.Scheme + ":" + provider.Replace('-', '/') + "#" + metaDataLogLink.LogName))
                }).Select(a => new WinEventDataDataInfo(a.adr, kxrResourceManager, clock, a.metaDataLogLink.LogName,
                    userAccessManager, manager)));
            }

            // Logs the matched provider names joined by semicolons, which is an empty string when
            // nothing matched.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>
                .Info(string.Join(";", names) ?? "");



            return items;
        }

        public override IObservable<DataSourceChange> WatchStructureChanges(DataAddress startAddress,
            DataSourceChangeTypes changeTypes, string filter,
            bool includeSubdirectories)
        {
            if (startAddress == null)
                throw new ArgumentNullException(nameof(startAddress));
            // Any value that is not a defined member of the enum is rejected here.
            if (!Enum.IsDefined(typeof(DataSourceChangeTypes), changeTypes))
                throw new InvalidEnumArgumentException(nameof(changeTypes), (int) changeTypes,
                    typeof(DataSourceChangeTypes));

            // The returned observable never emits and never completes, so subscribers receive no
            // structure changes.
            return Observable.Never<DataSourceChange>();
        }
    }
}
