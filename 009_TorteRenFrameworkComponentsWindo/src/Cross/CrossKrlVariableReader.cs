/*
 * Reads robot-controller variables for a data-source layer and turns each raw text value into a
 * timestamped data value with a status code. Single reads and batch reads both start by validating
 * each parameter against the profile scheme, the variable-info type and readability. Batch reads
 * then send variables either through a chunked multi-variable command or through one show-variable
 * command per variable. The multi-variable path is used only when the environment version is 8.6
 * or later and the variable allows chunked reads. Every failure is mapped to a status code and
 * recorded in the variable's shared error state, which repeat errors are compared against and
 * which can flag a variable as not to be read again.
 */
using JetBrains.Annotations;
using TorteRen.Core.Configuration;
using TorteRen.Core.Enumerable;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.Components.KSS.KrlVariables.Configuration;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using TorteRen.Framework.Components.Windows.KSS.NullObjects;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using Landalia.Reactive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.KSS.Cross
{
    [UsedImplicitly]
    public class CrossKrlVariableReader : IVariableReader<KrlVariableSourceProfile>
    {
        /// <summary>
        /// Decides the blocked or valid state of a variable by its browse name; it is asked only
        /// while that variable's error state is still None.
        /// </summary>
        private readonly BlackIndicator blackIndicator;
        private readonly IClock clock;
        /// <summary>
        /// Turns raw text into a data value for a given variable info; it is only called when the
        /// raw text is non-empty.
        /// </summary>
        private readonly IValueConverter<KrlVariableSourceProfile> converter;
        /// <summary>
        /// Fixed at construction from the environment version, so a reader built before a version
        /// change keeps its old routing.
        /// </summary>
        private readonly bool supportMultiVar;

        /// <summary>
        /// Every dependency is required; the environment is only used to compute supportMultiVar
        /// and is not kept.
        /// </summary>
        public CrossKrlVariableReader(
            [NotNull] IValueConverter<KrlVariableSourceProfile> converter,
            [NotNull] IEnvironment environment,
            [NotNull] IClock clock,
            [NotNull] BlackIndicator blackIndicator)
        {
            if (environment == null)
            {
                throw new ArgumentNullException(nameof(environment));
            }

            this.converter = converter ?? throw new ArgumentNullException(nameof(converter));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.blackIndicator = blackIndicator ?? throw new ArgumentNullException(nameof(blackIndicator));
            // An unparsable version string makes the Version constructor throw here, so
            // construction fails rather than falling back to single reads.
            supportMultiVar = SupportMultiVar(environment);
        }

        /// <summary>
        /// Single reads always go through the show-variable command, whatever the version, because
        /// only the batch overload splits work onto the multi-variable path.
        /// </summary>
        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            if (!CheckReadParameter(readParameter, out KrlVariableDataInfo krlDataInfo, out DataSourceValue errorValue))
            {
                // Invalid or unreadable parameters complete synchronously with BadNotReadable and
                // never reach the controller.
                return Task.FromResult(errorValue);
            }

            return Task.Run(() => ReadShowVar(readParameter));
        }

        /// <summary>
        /// The profile's Scheme is what CheckReadParameter compares each variable address against.
        /// </summary>
        public KrlVariableSourceProfile Profile => KrlVariableSourceProfile.Instance;

        /// <summary>
        /// No change notifications are produced; the returned observable never emits and never
        /// completes, so callers must poll through ReadAsync.
        /// </summary>
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            return Observable.Never<DataSourceValue>();
        }

        /// <summary>
        /// The returned list is not in input order: rejected parameters come first, then
        /// multi-variable results, then show-variable results. Callers should match values by
        /// variable info or caller state.
        /// </summary>
        public async Task<IEnumerable<DataSourceValue>> ReadAsync(
            IEnumerable<ReadParameter> readParameters,
            CancellationToken cancellationToken)
        {
            if (readParameters == null)
            {
                throw new ArgumentNullException(nameof(readParameters));
            }

            // Materialised once so the sequence is not enumerated again by SeparateParameters.
            var parameters = readParameters as ReadParameter[] ?? readParameters.ToArray();
            if (!parameters.Any())
            {
                await Task.FromResult(Array.Empty<DataSourceValue>());
            }

            // Passing the token to Task.Run means an already-cancelled token cancels the task
            // before any read starts.
            return await Task.Run(
                       () =>
                       {
                           // Rejected parameters are turned into BadNotReadable values here; the
                           // two out lists hold only parameters that passed validation.
                           List<DataSourceValue> dataSourceValues = SeparateParameters(
                               parameters,
                               out IList<ReadParameter> multiVarInfos,
                               out IList<ReadParameter> showVarInfos);

                           // Cancellation is checked before each chunk, so a chunk that has
                           // started finishes, and the parameters in later chunks get no entry in
                           // the result at all.
                           dataSourceValues.AddRange(
                               multiVarInfos.GetChunks(50)
                                            .TakeWhile(_ => !cancellationToken.IsCancellationRequested)
                                            .SelectMany(ReadMultiVar));

                           // Each remaining variable is read one at a time; once cancellation is
                           // seen, the rest are dropped from the result without a status value.
                           dataSourceValues.AddRange(
                               showVarInfos.TakeWhile(_ => !cancellationToken.IsCancellationRequested)
                                           .Select(ReadShowVar));
                           return dataSourceValues;
                       },
                       cancellationToken);
        }

        /// <summary>
        /// Maps any read failure to a StatusException and reports through disableFutureRead whether
        /// the variable should be switched off. Only Cross3ADS message 3 and CrossMeld messages
        /// 1375, 1387, 1435 and 2047 set it. Every unmatched case falls back to BadUnexpectedError.
        /// </summary>
        private static StatusException ConvertException(Exception ex, out bool disableFutureRead)
        {
            disableFutureRead = false;
            switch (ex)
            {
                // An existing StatusException is returned unchanged, so its own status code is
                // kept.
                case StatusException _:
                    return (StatusException)ex;

                // Module names are compared case-insensitively; a KrcException from any other
                // module falls through to the generic KrcException case below.
                case KrcException krcException
                    when string.Equals(krcException.MessageData.DBModuleName, "Cross3ADS", StringComparison.OrdinalIgnoreCase):
                    switch (krcException.MessageData.MessageNo)
                    {
                        case 3: // No Cross connection established
                            disableFutureRead = true;
                            return new StatusException(ex, StatusCodes.BadInternalError);
                        default:
                            return new StatusException(ex, StatusCodes.BadUnexpectedError);
                    }

                case KrcException krcException
                    when string.Equals(krcException.MessageData.DBModuleName, "CrossMeld", StringComparison.OrdinalIgnoreCase):
                    switch (krcException.MessageData.MessageNo)
                    {
                        case 1309: // Timeout while OR (166) Error reading variab:
                            return new StatusException(ex, StatusCodes.BadCommunicationError);
                        case 1375: // Internal Error 8031
                            disableFutureRead = true;
                            return new StatusException(ex, StatusCodes.BadNotReadable);
                        case 1387: // Internal Error 8026
                            disableFutureRead = true;
                            return new StatusException(ex, StatusCodes.BadNotReadable);
                        case 1419: // Timeout while OR (320) Error reading variabl
                            return new StatusException(ex, StatusCodes.BadWaitingForInitialData);
                        case 1435: // Internal Error 9345
                            disableFutureRead = true;
                            return new StatusException(ex, StatusCodes.BadNotReadable);
                        case 1444: // Internal Error 9344
                            return new StatusException(ex, StatusCodes.BadIndexRangeNoData);
                        case 1449: // close(Error=1) because a large string was read
                            return new StatusException(ex, StatusCodes.BadWriteNotSupported);
                        case 2005: // Timeout while OR (320) Error reading variabl
                            return new StatusException(ex, StatusCodes.BadWaitingForInitialData);
                        case 2047: // No Cross connection established
                            disableFutureRead = true;
                            return new StatusException(ex, StatusCodes.BadCommunicationError);
                        case 2125:
                        case 2267:
                        case 2285:
                            return new StatusException(ex, StatusCodes.BadTypeMismatch);
                        default:
                            return new StatusException(ex, StatusCodes.BadUnexpectedError);
                    }

                case KrcException _:
                    return new StatusException(ex, StatusCodes.BadUnexpectedError);

                case KrlParserException parserException:
                    switch (parserException.Failure)
                    {
                        // An empty parser input is reported with status Good, not as a failure.
                        case KrlParserException.Failures.InputEmpty: // Value read successfully => no error
                            return new StatusException(ex, StatusCodes.Good);
                        case KrlParserException.Failures.ArrayInitializationIncomplete: // MISSING DATA => transient error
                            return new StatusException(ex, StatusCodes.BadWaitingForInitialData);
                        case KrlParserException.Failures.UnknownFieldType: // UNKNOWN DATA => transient error
                            return new StatusException(ex, StatusCodes.Uncertain);
                        case KrlParserException.Failures.ArrayResultGreaterAsVariable: // INSUFFICIENT ARRAY SIZE PROVIDED
                            return new StatusException(ex, StatusCodes.BadWaitingForInitialData);
                        default:
                            return new StatusException(ex, StatusCodes.BadUnexpectedError);
                    }

                // From here on the status exception is built from the code and the message only,
                // without wrapping the original exception.
                case TimeoutException timeoutException:
                    return new StatusException(StatusCodes.BadTimeout, timeoutException.Message);

                case FormatException formatException:
                    return new StatusException(StatusCodes.BadTypeMismatch, formatException.Message);

                case InvalidCastException castException:
                    return new StatusException(StatusCodes.BadTypeMismatch, castException.Message);

                case COMException comException:
                    return new StatusException(StatusCodes.BadDeviceFailure, comException.Message);

                default:
                    return new StatusException(ex, StatusCodes.BadUnexpectedError);
            }
        }

        /// <summary>
        /// Converts the failure, then merges it into the variable's error state under its lock. A
        /// failure whose message equals the stored one leaves the state unchanged and is logged
        /// only at program-flow level, which keeps a repeatedly failing variable from flooding the
        /// error log. The return value is whatever the error state holds afterwards, so on a repeat
        /// the earlier stored exception is returned.
        /// </summary>
        private static StatusException HandleException(
            Exception ex,
            [CanBeNull] KrlVariableDataInfo info)
        {
            var sameError = false;
            StatusException exception = ConvertException(ex, out bool disableFutureRead);

            // Without a variable info there is no state to update or log against, so the converted
            // exception is returned as is.
            if (info == null)
            {
                return exception;
            }

            lock (info.ErrorState.Lock)
            {
                // Only messages are compared, not status codes, so two failures with the same text
                // count as the same error.
                if (info.ErrorState.LastReadException?.Message != null
                    && info.ErrorState.LastReadException.Message == exception.Message)
                {
                    sameError = true;
                }
                else
                {
                    // Stores the new exception and may set the do-not-read flag, which is reported
                    // in the log message below.
                    info.ErrorState.SetLastReadException(exception, disableFutureRead);
                }
            }

            if (sameError)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(
                    "ERROR (again) Read " + info.BrowseName + ": \"" + ex.Message + "\"");
            }
            else
            {
                var addInfo = "";
                // Read after the lock is released, so the suffix reflects the state as it is at
                // this point.
                if (info.ErrorState.DoNotReadAnymore)
                {
                    addInfo = " #(=>disabled for future read!)";
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    "Read " + info.BrowseName + ": \"" + ex.Message + "\" " + addInfo);
            }

            return info.ErrorState.LastReadException;
        }

        /// <summary>
        /// Example: a version string of "8.6.1" compares as at least 8.6 and enables multi-variable
        /// reads, while "8.5.9" does not.
        /// </summary>
        private static bool SupportMultiVar(IEnvironment environment)
        {
            return new Version(environment.KssVersion) >= new Version(8, 6);
        }

        /// <summary>
        /// Returns false with a ready-made BadNotReadable value when the scheme differs, when the
        /// root variable info is not a KRL data info, or when the variable cannot be read. On
        /// success the out info is the root info, which may be a different object from the
        /// parameter's own variable info.
        /// </summary>
        private bool CheckReadParameter(
            ReadParameter readParameter,
            out KrlVariableDataInfo krlVariableDataInfo,
            out DataSourceValue errorValue)
        {
            IVariableInfo variableInfo = readParameter.VariableInfo;
            object callerState = readParameter.CallerState;

            if (variableInfo.Address.Scheme != Profile.Scheme
                || !(variableInfo.GetRootVariableInfo() is KrlVariableDataInfo krlVarInfo))
            {
                krlVariableDataInfo = null;
                errorValue = new DataSourceValue(
                    variableInfo,
                    new DataValue(StatusCodes.BadNotReadable),
                    callerState);
                return false;
            }

            krlVariableDataInfo = krlVarInfo;

            // The blocked check runs once per variable info; its result is cached in the error
            // state and is set even when the readability check below then rejects the parameter.
            if (krlVariableDataInfo.ErrorState.CurrentBlackState == ErrorState.BlackState.None)
            {
                krlVariableDataInfo.ErrorState.CurrentBlackState = blackIndicator.IsBlack(variableInfo.BrowseName)
                                                                       ? ErrorState.BlackState.Blocked
                                                                       : ErrorState.BlackState.Valid;
            }

            // The out info is cleared again here so a failed check never hands back a usable info.
            if (!variableInfo.CanBeRead)
            {
                krlVariableDataInfo = null;
                errorValue = new DataSourceValue(
                    variableInfo,
                    new DataValue(StatusCodes.BadNotReadable),
                    callerState);
                return false;
            }

            errorValue = null;
            return true;
        }

        /// <summary>
        /// Null or empty raw text is not passed to the converter and yields
        /// BadWaitingForInitialData. Conversion failures are caught here and returned as status
        /// values with the raw text kept, so callers of this method only see exceptions for a null
        /// variable info.
        /// </summary>
        private DataSourceValue ConvertToDataSourceValue(
            string rawValue,
            DateTime sourceTimestamp,
            [NotNull] KrlVariableDataInfo variableInfo,
            object callerState)
        {
            if (variableInfo == null)
            {
                throw new ArgumentNullException(nameof(variableInfo));
            }

            try
            {
                DataValue converted = string.IsNullOrEmpty(rawValue)
                                          ? new DataValue(StatusCodes.BadWaitingForInitialData)
                                          : converter.ConvertToDataValue(variableInfo, rawValue);
                // The source timestamp is set on the status-only value too, so waiting values
                // carry the read time.
                converted.SourceTimestamp = sourceTimestamp;
                return new DataSourceValue(variableInfo, converted, callerState) { RawValue = rawValue };
            }
            catch (KrlParserException ex)
            {
                StatusException statusException = HandleException(ex, variableInfo);
                return new DataSourceValue(
                           variableInfo,
                           new DataValue(statusException.StatusCode),
                           callerState)
                           { RawValue = rawValue };
            }
            catch (InvalidCastException ex)
            {
                StatusException statusException = HandleException(ex, variableInfo);
                return new DataSourceValue(
                           variableInfo,
                           new DataValue(statusException.StatusCode),
                           callerState)
                           { RawValue = rawValue };
            }
            catch (Exception ex)
            {
                // Only unexpected exception types are logged with their stack here; parser and
                // cast failures rely on the log entry written by HandleException.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"The variable {variableInfo.Address} cannot be read! RawValue = {rawValue}.");

                StatusException statusException = HandleException(ex, variableInfo);

                return new DataSourceValue(
                           variableInfo,
                           new DataValue(statusException.StatusCode),
                           callerState)
                           { RawValue = rawValue };
            }
        }

        /// <summary>
        /// Reads one chunk with a single multi-variable command and pairs each returned value with
        /// its parameter by position. When the command itself throws, every parameter in the chunk
        /// gets a status value from the same exception, so the result always has one entry per
        /// parameter.
        /// </summary>
        private IEnumerable<DataSourceValue> ReadMultiVar(IList<ReadParameter> multiVarInfos)
        {
            if (!multiVarInfos.Any())
            {
                // An empty chunk sends no command to the controller.
                return Array.Empty<DataSourceValue>();
            }

            var dataSourceValues = new List<DataSourceValue>();

            try
            {
                // Please note: ShowMultiVar *always* adds a $ROB_TIMER to multiVarNames, therefore we add one here, too:
                string[] multiVarValues = KrcVariableCommands.ShowMultiVar(multiVarInfos.Select(rp => rp.VariableInfo.BrowseName)
                                                                                        .Concat(new[] { "$ROB_TIMER" })
                                                                                        .ToArray());

                // One timestamp is taken after the command returns and shared by every value of
                // the chunk.
                DateTime sourceTimestamp = clock.UtcNow;
                // The loop runs over the parameter count, not the value count, so the extra timer
                // entry at the end of the values array is never read.
                for (var index = 0; index < multiVarInfos.Count; index++)
                {
                    object callerState = multiVarInfos[index].CallerState;
                    IVariableInfo variableInfo = multiVarInfos[index].VariableInfo;
                    // Checks the parameter's own info rather than its root, so an info that passed
                    // CheckReadParameter through its root can still end up here as
                    // BadDataUnavailable.
                    if (!(variableInfo is KrlVariableDataInfo krlVariableDataInfo))
                    {
                        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                            $"The read parameter for variable {variableInfo.Address} is suspect! The variable info is not a krl root variable: {variableInfo.GetType().Name}");
                        dataSourceValues.Add(
                            new DataSourceValue(
                                variableInfo,
                                new DataValue(StatusCodes.BadDataUnavailable),
                                callerState));
                        continue;
                    }

                    // Example: three variables send four names, and values 0 to 2 line up with
                    // parameters 0 to 2.
                    string rawValue = multiVarValues[index];
                    try
                    {
                        DataSourceValue value = ConvertToDataSourceValue(rawValue, sourceTimestamp, krlVariableDataInfo, callerState);
                        dataSourceValues.Add(value);
                    }
                    catch (Exception ex)
                    {
                        StatusException statusException = HandleException(ex, krlVariableDataInfo);

                        dataSourceValues.Add(
                            new DataSourceValue(
                                krlVariableDataInfo,
                                new DataValue(statusException.StatusCode),
                                callerState)
                            { RawValue = rawValue });
                    }
                }
            }
            catch (KrcException krcException)
            {
                // HandleException is applied per variable, so each variable's error state records
                // the shared failure and repeat logging is decided per variable.
                dataSourceValues.AddRange(
                    multiVarInfos.Select(readParameter => (ReadParameter: readParameter, StatusCode: HandleException(
                                                                                          krcException,
                                                                                          readParameter.VariableInfo.GetRootVariableInfo() as
                                                                                              KrlVariableDataInfo)))
                                 .Select(a => new DataSourceValue(
                                             a.ReadParameter.VariableInfo,
                                             new DataValue(a.StatusCode.StatusCode),
                                             a.ReadParameter.CallerState)));
            }
            catch (Exception ex)
            {
                dataSourceValues.AddRange(
                    multiVarInfos.Select(readParameter => (ReadParameter: readParameter, StatusCode: HandleException(
                                                                                          ex,
                                                                                          readParameter.VariableInfo.GetRootVariableInfo() as
                                                                                              KrlVariableDataInfo)))
                                 .Select(a => new DataSourceValue(
                                             a.ReadParameter.VariableInfo,
                                             new DataValue(a.StatusCode.StatusCode),
                                             a.ReadParameter.CallerState)));
            }

            return dataSourceValues;
        }

        /// <summary>
        /// Global variables are read by name alone, while module-scoped ones also pass the module's
        /// data path. A null-object counter is handed to the command in both cases. Failures come
        /// back as status values and keep whatever raw text was read before the failure, which is
        /// empty when the command itself threw.
        /// </summary>
        private DataSourceValue ReadShowVar(ReadParameter readParameter)
        {
            var rawValue = string.Empty;
            // Only the parameter's own info is checked; an info whose root is a KRL data info is
            // still rejected here with BadDataUnavailable.
            if (!(readParameter.VariableInfo is KrlVariableDataInfo variableInfo))
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    $"The read parameter for variable {readParameter.VariableInfo.Address} cannot be read! The variable info is not a krl root variable: {readParameter.VariableInfo.GetType().Name}");
                return new DataSourceValue(
                    readParameter.VariableInfo,
                    new DataValue(StatusCodes.BadDataUnavailable),
                    readParameter.CallerState);
            }

            try
            {
                rawValue = variableInfo.Scope.IsGlobal
                               ? KrcVariableCommands.ShowVar(
                                                        variableInfo.BrowseName,
                                                        new NullKrlCounter())
                               : KrcVariableCommands.ShowVar(
                                                        variableInfo.Scope.Module.DataPath,
                                                        variableInfo.BrowseName,
                                                        new NullKrlCounter());
                return ConvertToDataSourceValue(rawValue, clock.UtcNow, variableInfo, readParameter.CallerState);
            }
            catch (KrcException krcException)
            {
                // The variable address is appended to the exception's message data before mapping
                // and logging.
                krcException.MessageData.AppendParameter(variableInfo.Address.ToString());

                StatusException statusException = HandleException(krcException, variableInfo);

                return new DataSourceValue(
                           variableInfo,
                           new DataValue(statusException.StatusCode),
                           readParameter.CallerState)
                           { RawValue = rawValue };
            }
            catch (Exception ex)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, $"The variable {variableInfo.Address} cannot be read! RawValue = {rawValue}.");

                StatusException statusException = HandleException(ex, variableInfo);

                return new DataSourceValue(
                           variableInfo,
                           new DataValue(statusException.StatusCode),
                           readParameter.CallerState)
                           { RawValue = rawValue };
            }
        }

        /// <summary>
        ///     Verteilt die Read-Parameter auf zwei Listen ShowVar und MultiVar. Sind die Parameter nicht lesbar, werden
        ///     diese in den Rückgabewert geschrieben, ansonsten wird der Rückgabewert explicit initialisiert aber bleibt leer.
        ///     Wird immer direkt danach mit dem Laden der Variablen gefüllt.
        /// </summary>
        private List<DataSourceValue> SeparateParameters(
            [NotNull] IEnumerable<ReadParameter> readParameters,
            out IList<ReadParameter> multiVarInfos,
            out IList<ReadParameter> showVarInfos)
        {
            // Both out lists are new on every call, so the caller's lists never share entries
            // between calls.
            multiVarInfos = new List<ReadParameter>();
            showVarInfos = new List<ReadParameter>();
            ReadParameter[] parameters = readParameters as ReadParameter[] ?? readParameters.ToArray();
            // Capacity covers every parameter, although the list only receives rejected ones here;
            // successful reads are added afterwards by ReadAsync.
            var dataSourceValues = new List<DataSourceValue>(parameters.Length);

            foreach (ReadParameter readParameter in parameters)
            {
                if (CheckReadParameter(readParameter, out KrlVariableDataInfo variableInfo, out DataSourceValue error))
                {
                    // Both conditions are needed: the environment version gate and the variable's
                    // own chunk-read flag. Otherwise the parameter takes the show-variable path.
                    if (supportMultiVar && readParameter.VariableInfo.CanBeChunkRead)
                    {
                        multiVarInfos.Add(readParameter);
                    }
                    else
                    {
                        showVarInfos.Add(readParameter);
                    }
                }
                else
                {
                    // Rejected parameters keep their input order relative to each other and come
                    // before all read results in the final list.
                    dataSourceValues.Add(error);
                }
            }

            return dataSourceValues;
        }
    }
}
