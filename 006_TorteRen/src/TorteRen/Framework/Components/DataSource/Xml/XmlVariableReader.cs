/*
 * Reads single values from XML files on disk for addresses of the xml source profile. Each read
 * resolves the address path to a full file path and loads the file as an XDocument, which is kept
 * in a size-limited in-memory cache keyed by that path. It then evaluates the variable's
 * precompiled XPath expression against the document and wraps the result, or an error status, in a
 * DataSourceValue. The XPath expression and the expected data type come from the XmlVariableInfo
 * built by XmlVariableSource, so the switch over return types here mirrors the type mapping made
 * there. Batch reads call the single read in sequence, and change watching yields nothing.
 */
namespace TorteRen.Framework.Components.DataSource.Xml
{
    using System;
    using System.Collections.Generic;
    using System.IO.Abstractions;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using JetBrains.Annotations;
    using TorteRen.Core.Cache;
    using TorteRen.Core.Time;
    using TorteRen.Core.Trace;
    using TorteRen.Framework.DataInfo;
    using TorteRen.Framework.DataSource.Variable;
    using TorteRen.Framework.SourceProfiles;
    using Microsoft.Extensions.Caching.Memory;
    using Microsoft.Extensions.Options;
    using NormeTra.UaBase;

    /// <summary>
    /// The xml variable reader.
    /// </summary>
    [UsedImplicitly]
    public class XmlVariableReader : IVariableReader<XmlVariableSourceProfile>
    {
        private readonly IClock clock;
        /// <summary>
        /// Parsed documents keyed by full path; each entry's size is the file length in bytes, so
        /// the limit set in the constructor caps the total cached file bytes.
        /// </summary>
        private readonly MemoryCache fileCache;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlVariableReader"/> class.
        /// </summary>
        /// <param name="fileSystem">
        /// The file system.
        /// </param>
        /// <param name="clock">
        /// The clock.
        /// </param>
        public XmlVariableReader(IFileSystem fileSystem, IClock clock)
        {
            this.fileSystem = fileSystem;
            this.clock = clock;
            // Cache time runs on the injected clock, the same time source used to stamp read
            // values. The 102400 size limit is in the unit given to entries, which is bytes of
            // file length, and expired entries are scanned for at one-minute intervals.
            this.fileCache =
                new MemoryCache(
                    new MemoryCacheOptions
                    {
                        Clock = new SystemClock(clock),
                        SizeLimit = 1024 * 100,
                        ExpirationScanFrequency = TimeSpan.FromMinutes(1)
                    },
                    SimpleLoggerFactory.Instance);
        }

        /// <inheritdoc />
        public XmlVariableSourceProfile Profile => XmlVariableSourceProfile.Instance;

        /// <inheritdoc />
        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            // The address check and the type test run before Task.Run, and this method is not
            // async, so their exceptions are thrown straight to the caller instead of surfacing as
            // a faulted task.
            this.Profile.VerifyAddress(readParameter.VariableInfo.Address);
            var info = readParameter.VariableInfo.GetRootVariableInfo();

            if (!(info is XmlVariableSource.XmlVariableInfo xmlVariableInfo))
            {
                throw new ArgumentException("Only xml addresses can be read!", nameof(readParameter.VariableInfo));
            }

            // Captured once so that every returned value, success or failure, carries the caller's
            // state back.
            var callerState = readParameter.CallerState;
            return Task.Run(
                () =>
                {
                    var relativePath = xmlVariableInfo.Address.LocalPath.TrimStart('/');

                    if (string.IsNullOrEmpty(relativePath))
                    {
                        // the path is empty or only a '/'
                        return new DataSourceValue(
                            xmlVariableInfo,
                            new DataValue(StatusCodes.BadInternalError),
                            callerState);
                    }

                    // "xml:///C:/dir/a.xml" names a drive path; "xml:///dir/a.xml" a rooted one where
                    // paths have no drive. Case is kept for file systems that tell it apart.
                    var path = this.fileSystem.Path.GetFullPath(this.fileSystem.Path.IsPathRooted(relativePath) ? relativePath : xmlVariableInfo.Address.LocalPath);

                    var fileInfo = this.fileSystem.FileInfo.FromFileName(path);

                    // A missing file is reported as waiting for initial data and is never cached,
                    // so a file that appears later is read on the next call.
                    if (!fileInfo.Exists)
                    {
                        return new DataSourceValue(
                            xmlVariableInfo,
                            new DataValue(StatusCodes.BadWaitingForInitialData),
                            callerState);
                    }

                    // Loading and evaluation are guarded together: a parse error, an XPath
                    // evaluation error or a failed cast below all end in the catch with
                    // BadNotReadable.
                    try
                    {
                        // On a miss the file is parsed and stored for one minute from insertion,
                        // so edits to the file can go unseen for up to about a minute. A file
                        // larger than the cache size limit is not kept and is parsed again on each
                        // read.
                        if (!this.fileCache.TryGetValue(path, out XDocument document))
                        {
                            document = this.fileCache.Set(
                                path,
                                XDocument.Load(path),
                                new MemoryCacheEntryOptions
                                {
                                    AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(1),
                                    Size = fileInfo.Length
                                });
                        }

                        // Evaluate yields a boxed double, string or bool, or a node iterator for
                        // node sets; the switch casts it according to the expression's declared
                        // ReturnType.
                        var navigator = document.CreateNavigator();
                        var value = navigator.Evaluate(xmlVariableInfo.XPathExpression);

                        switch (xmlVariableInfo.XPathExpression.ReturnType)
                        {
                            case XPathResultType.Number:

                                // The nullable cast unboxes the double result; a null result
                                // becomes NaN.
                                return new DataSourceValue(
                                    xmlVariableInfo,
                                    new DataValue((double?)value ?? double.NaN, this.clock.UtcNow),
                                    callerState);

                            case XPathResultType.Navigator:

                                // Navigator and Any results are read as strings, matching the
                                // string type XmlVariableSource assigns to them; a null result
                                // becomes an empty string.
                                return new DataSourceValue(
                                    xmlVariableInfo,
                                    new DataValue((string)value ?? string.Empty, this.clock.UtcNow),
                                    callerState);

                            case XPathResultType.Boolean:

                                return new DataSourceValue(
                                    xmlVariableInfo,
                                    new DataValue((bool?)value ?? false, this.clock.UtcNow),
                                    callerState);

                            case XPathResultType.Any:

                                return new DataSourceValue(
                                    xmlVariableInfo,
                                    new DataValue((string)value ?? string.Empty, this.clock.UtcNow),
                                    callerState);

                            // XmlVariableSource gives Error expressions no data type and throws,
                            // so infos built there do not reach this case.
                            case XPathResultType.Error:

                                return new DataSourceValue(
                                    xmlVariableInfo,
                                    new DataValue(StatusCodes.BadNotReadable),
                                    callerState);

                            case XPathResultType.NodeSet:

                                // The expression is selected again instead of reusing the
                                // evaluated result, giving a fresh iterator positioned before its
                                // first node.
                                var nodeNavigator = navigator.Select(xmlVariableInfo.XPathExpression);

                                // XmlVariableSource types node sets as string[], so its infos take
                                // this branch; for example, //item over three item elements yields
                                // a three-element array of their string values.
                                if (xmlVariableInfo.SourceDataType.IsArray)
                                {
                                    var array = new List<string>(nodeNavigator.Count);
                                    while (nodeNavigator.MoveNext())
                                    {
                                        // A null current node is kept as the text "<null>", so the
                                        // array still holds one entry per node the iterator
                                        // visits.
                                        array.Add(nodeNavigator.Current?.Value ?? "<null>");
                                    }

                                    return new DataSourceValue(
                                        xmlVariableInfo,
                                        new DataValue(array.ToArray(), this.clock.UtcNow),
                                        callerState);
                                }

                                // Only the first node's string value is used; if none is obtained,
                                // the break leaves the switch.
                                nodeNavigator.MoveNext();
                                var first = nodeNavigator.Current?.Value;

                                if (first != null)
                                {
                                    return new DataSourceValue(
                                        xmlVariableInfo,
                                        new DataValue(first, this.clock.UtcNow),
                                        callerState);
                                }

                                break;

                            default:

                                return new DataSourceValue(
                                    xmlVariableInfo,
                                    new DataValue(StatusCodes.BadNotSupported),
                                    callerState);
                        }

                        // Reached only from that break, when a node set gives no first value.
                        return new DataSourceValue(
                            xmlVariableInfo,
                            new DataValue(StatusCodes.BadNoCommunication),
                            callerState);
                    }
                    catch (Exception e)
                    {
                        // The failure is logged as a warning naming the variable and turned into a
                        // status value, so errors inside this block never fault the returned task.
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, $"XML variable {readParameter.VariableInfo} can not be read!");
                        return new DataSourceValue(
                            xmlVariableInfo,
                            new DataValue(StatusCodes.BadNotReadable),
                            callerState);
                    }
                });
        }

        /// <inheritdoc />
        public async Task<IEnumerable<DataSourceValue>> ReadAsync(
            IEnumerable<ReadParameter> readParameters,
            CancellationToken cancellationToken)
        {
            var results = new List<DataSourceValue>();

            foreach (var readParameter in readParameters)
            {
                // Reads run one at a time in input order, so the results line up with
                // readParameters; an exception thrown by one read stops the loop.
                results.Add(await this.ReadAsync(readParameter));
            }

            return results;
        }

        /// <inheritdoc />
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            // Never emits and never completes, so subscribers get no change notifications; XML
            // values are only obtained by reading.
            return Observable.Never<DataSourceValue>();
        }
    }
}
