/*
 * Exposes single ini file values as read-only variables addressed by a query. Get verifies the
 * address and builds a new IniVariableInfo from its query on each call. Query returns no items and
 * WatchStructureChanges never emits, so nothing here can be browsed or watched. The source's
 * reader and writer are handed to each item.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Reactive.Linq;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;
using JetBrains.Annotations;
using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;
using NormeTra.UaServer;

namespace TorteRen.Framework.DataSource.IniFile
{
    /// <summary>
    /// Ini source accesses a windows ini file.
    /// </summary>
    [UsedImplicitly]
    public class IniVariableSource : VariableSource<IniVariableSourceProfile>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IniVariableSource"/> class.
        /// </summary>
        /// <param name="monitoring"> The monitoring. </param>
        /// <param name="reader"> The reader. </param>
        /// <param name="writer"> The writer. </param>
        public IniVariableSource(IMonitoringGroup<IniVariableSourceProfile> monitoring,IVariableReader<IniVariableSourceProfile> reader, IVariableWriter<IniVariableSourceProfile> writer)
            : base(IniVariableSourceProfile.Instance, monitoring, reader, writer)
        {
        }

        /// <inheritdoc />
        public override IDataInfo Get(DataAddress address)
        {
            Profile.VerifyAddress(address);

            return CreateIniVariableInfo(address);
        }

        /// <inheritdoc />
        public override IEnumerable<IDataInfo> Query(DataAddress startAddress, int maxDepth)
        {
            return Array.Empty<DataInfo.DataInfo>();
        }

        /// <inheritdoc />
        public override IObservable<DataSourceChange> WatchStructureChanges(
            DataAddress root,
            DataSourceChangeTypes changeTypes,
            string filter,
            bool includeSubdirectories)
        {
            return Observable.Never<DataSourceChange>();
        }

        private IniVariableInfo CreateIniVariableInfo(DataAddress address)
        {
            // Without a query there is no section or key to read.
            if (!address.HasQuery)
            {
                throw new ArgumentException($"The address {address} doesn't include a query");
            }

            var query = Uri.UnescapeDataString(address.Query);
            // Any text not starting with p= fails as BadNotReadable instead of as an argument
            // error.
            if (!query.StartsWith("p="))
            {
                // BAD_NOT_READABLE - The query doesn't start with the parameter 'p='.
                throw new StatusException(StatusCodes.BadNotReadable);
            }
            // Text after p= is split on '/': p=General/Path gives section General and key Path,
            // p=Path gives an empty section and key Path, and p=a/b/c gives an empty section and
            // key a.
            var names = query.Substring(2).Split('/');

            // The source's Reader and Writer are cast to the ini-typed interfaces, so a reader or
            // writer of any other profile type makes the cast throw.
            return new IniVariableInfo(address, names.Length == 2 ? names[0] : "", names.Length == 2 ? names[1] : names[0],
                (IVariableReader<IniVariableSourceProfile>)Reader, (IVariableWriter<IniVariableSourceProfile>)Writer);
        }

        internal class IniVariableInfo : VariableDataInfo<IniVariableSourceProfile>
        {
            /// <summary>
            /// Items are read-only (CurrentRead), start with a null variant and report string as
            /// their source data type.
            /// </summary>
            public IniVariableInfo(DataAddress address, string section, string key,
                IVariableReader<IniVariableSourceProfile> reader, IVariableWriter<IniVariableSourceProfile> writer) :
                    base(address, IniVariableSourceProfile.Instance, reader, writer, AccessLevels.CurrentRead, Variant.Null)
            {
                Section = section;
                Key = key;

                SourceDataType = typeof(string);
            }

            public string Key { get; }
            public string Section { get; }
        }
    }
}
