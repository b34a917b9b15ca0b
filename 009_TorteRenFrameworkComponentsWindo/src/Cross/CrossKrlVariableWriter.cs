// ReSharper disable InconsistentNaming
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using TorteRen.Framework.Components.Windows.KSS.Cross.Implementation;
using TorteRen.Framework.Components.Windows.KSS.NullObjects;
using NormeTra.UaBase;

#endregion

namespace TorteRen.Framework.Components.Windows.KSS.Cross
{
    using DataSource = TorteRen.Framework.DataSource;
    using KrlVariables = TorteRen.Framework.Components.KSS.KrlVariables;

    /// <summary>
    /// Writes values to KRL variables on a controller through KrcVariableCommands.SetVar, serving
    /// as the variable writer for the KRL source profile. WriteAsync validates the write parameter.
    /// It then runs on a thread-pool task and either writes the raw value to the root variable, or
    /// converts the value to strings with the injected converter and writes them as one value or
    /// element by element for arrays. SetVar chooses the global or module-data-path call from the
    /// variable's scope. Controller errors are mapped to StatusException codes and stored in the
    /// variable's shared ErrorState, which can mark the variable as not to be written again. A
    /// repeat of the previous error message is logged as program flow instead of as an error.
    /// </summary>
    [UsedImplicitly]
    public class CrossKrlVariableWriter :
        DataSource.Variable.IVariableWriter<KrlVariables.KrlVariableSourceProfile>
    {
        /// <summary>
        /// Turns a WriteParameter into the strings passed to SetVar, one per array element or a
        /// single one for scalars; the constructor rejects null.
        /// </summary>
        private readonly DataSource.Variable.IValueConverter<KrlVariables.KrlVariableSourceProfile> converter;

        public CrossKrlVariableWriter([NotNull] DataSource.Variable.IValueConverter<KrlVariables.KrlVariableSourceProfile> converter)
        {
            this.converter = converter ?? throw new ArgumentNullException(nameof(converter));
        }

        /// <summary>
        /// Always the shared singleton profile, so every instance reports the same profile.
        /// </summary>
        public KrlVariables.KrlVariableSourceProfile Profile => KrlVariables.KrlVariableSourceProfile.Instance;

        /// <summary>
        /// Because the method is async, the ArgumentNullExceptions below surface through the
        /// returned task rather than at the call itself.
        /// </summary>
        public async Task WriteAsync(DataSource.Variable.WriteParameter writeParameter)
        {
            var variableInfo = writeParameter.VariableInfo;
            if (variableInfo == null)
            {
                throw new ArgumentNullException(nameof(variableInfo));
            }

            if (writeParameter.DataValue == null)
            {
                throw new ArgumentNullException(nameof(writeParameter.DataValue));
            }

            await Task.Run(
                () =>
                {
                    string[] adsValue;

                    var name = writeParameter.ElementName;
                    var dataValue = writeParameter.DataValue.WrappedValue;
                    // The raw path bypasses the converter, StripDimensions and NumericRange, and
                    // writes ToString of the value to the root variable's original name. It sits
                    // outside the try, so its KrcExceptions are not mapped by HandleException.
                    if (writeParameter.RawValue)
                    {
                        name = variableInfo.GetRootVariableInfo().OriginalName;

                        adsValue = new[] { dataValue.ToString() };

                        SetVar(variableInfo.GetRootVariableInfo() as KrlVariables.KrlVariableDataInfo, name,
                            adsValue.FirstOrDefault());
                        return;
                    }

                    // Converter failures happen outside the try and propagate unchanged; the
                    // result is also kept for the error log in the catch.
                    adsValue = converter.ConvertToString(writeParameter);
                    try
                    {
                        if (dataValue.IsArray)
                        {
                            var arrayNameWithoutDimensions = StripDimensions(name);
                            // A negative range begin counts as 0, so the element offset is
                            // StartIndex plus the begin of the requested range.
                            var n1 = writeParameter.NumericRange.Begin >= 0 ? writeParameter.NumericRange.Begin : 0;
                            for (var i = 0; i < adsValue.Length; i++)
                            {
                                // Each flat position i is turned into per-dimension indices; for
                                // example, a name "ARR[3]" stripped to "ARR" with indices {2,1} is
                                // addressed as "ARR[2,1]".
                                var curIndex = KrlVariables.KrlParser.KrlTypeConversion.CalcIndex(variableInfo.Dimensions, i,
                                    (int)variableInfo.StartIndex + n1);
                                string arrayIndexOrigName;
                                // For a string array the index list gets a trailing empty slot,
                                // e.g. "S[4,]".
                                if (variableInfo.SourceDataType == typeof(string[]))
                                {
                                    // strings have a dimension on their own => r and c
                                    arrayIndexOrigName = arrayNameWithoutDimensions + "[" +
                                        string.Join(",", curIndex) + ",]";
                                }
                                else
                                {
                                    arrayIndexOrigName = arrayNameWithoutDimensions + "[" +
                                        string.Join(",", curIndex) + "]";
                                }

                                // Elements are written one call at a time, so an exception
                                // part-way stops the loop after the earlier elements have already
                                // been written.
                                SetVar(variableInfo as KrlVariables.KrlVariableDataInfo, arrayIndexOrigName, adsValue[i]);
                            }
                        }
                        else
                        {
                            // Scalars use the first converted string; an empty result makes First
                            // throw InvalidOperationException, which this catch does not handle.
                            SetVar(variableInfo as KrlVariables.KrlVariableDataInfo, name, adsValue.First());
                        }
                    }
                    catch (KrcException krcException)
                    {
                        // The variable address is appended to the message parameters before the
                        // exception is mapped and logged.
                        krcException.MessageData.AppendParameter(variableInfo.Address.ToString());
                        // Only KrcException is translated; the StatusException chosen by
                        // HandleException is what the caller's task faults with.
                        throw HandleException(krcException, variableInfo as KrlVariables.KrlVariableDataInfo,
                            writeParameter.DataValue, adsValue);
                    }
                });
        }

        /// <summary>
        /// Writes run strictly in sequence; the first failing write ends the loop and leaves the
        /// remaining parameters unwritten.
        /// </summary>
        public async Task WriteAsync(System.Collections.Generic.IEnumerable<DataSource.Variable.WriteParameter> values)
        {
            foreach (var writeParameter in values)
            {
                await WriteAsync(writeParameter);
            }
        }

        /// <summary>
        /// Global variables are addressed by name alone; others need their module's data path. A
        /// new NullKrlCounter is passed on every call.
        /// </summary>
        private static void SetVar(KrlVariables.KrlVariableDataInfo krlVarDataInfo, string name, string adsString)
        {
            if (krlVarDataInfo.Scope.IsGlobal)
            {
                KrcVariableCommands.SetVar(name, adsString, new NullKrlCounter());
            }
            else
            {
                KrcVariableCommands.SetVar(krlVarDataInfo.Scope.Module.DataPath, name, adsString, new NullKrlCounter());
            }
        }

        /// <summary>
        /// Cuts at the first '[', e.g. "POS[1,2]" becomes "POS"; names without '[' are returned as
        /// they are.
        /// </summary>
        private static string StripDimensions(string varName)
        {
            var n = varName.IndexOf('[');
            if (n > -1)
            {
                varName = varName.Substring(0, n);
            }

            return varName;
        }

        /// <summary>
        /// Maps an exception to an OPC UA status. disableFutureWrite becomes true only for
        /// CrossMeld messages 1309, 1375, 1388, 1449 and 2047; an existing StatusException is
        /// passed through unchanged.
        /// </summary>
        private static StatusException ConvertException(Exception ex, out bool disableFutureWrite)
        {
            disableFutureWrite = false;
            switch (ex)
            {
                case StatusException uaEx:
                    return uaEx;
                case KrcException krcEx:
                    // Only messages from the CrossMeld module are decoded by number; other
                    // KrcExceptions are wrapped with the original as inner exception.
                    if (string.Equals(krcEx.MessageData.DBModuleName, "CrossMeld", StringComparison.OrdinalIgnoreCase))
                    {
                        switch (krcEx.MessageData.MessageNo)
                        {
                            case 1309: // Variable declared dynamically: not supported
                                disableFutureWrite = true;
                                return new StatusException(StatusCodes.BadCommunicationError);
                            case 1375:
                                disableFutureWrite = true;
                                return new StatusException(StatusCodes.BadNotReadable);
                            case 1419:
                                return new StatusException(StatusCodes.BadWaitingForInitialData);
                            case 1444: // Value cannot be displayed due to size, corresponding variable is of dimension 0:
                                return new StatusException(StatusCodes.BadIndexRangeNoData);
                            case 1388: // Node not valid, or allowed, e.g., /TP_Init_Vars/Sample_Data/S_P 
                            case 1449: // Type is not available
                                disableFutureWrite = true;
                                return new StatusException(StatusCodes.BadWriteNotSupported);
                            case 2005:
                                return new StatusException(StatusCodes.BadWaitingForInitialData);
                            case 2047: // Set var not supported for lists. E.g., /Main_Init_Example/myList
                                disableFutureWrite = true;
                                return new StatusException(StatusCodes.BadCommunicationError);
                            case 2125: // Bad string length
                            case 2267: // Number format exception
                            case 2285: // Index out of bounds
                                return new StatusException(StatusCodes.BadTypeMismatch);
                            case 1429:
                                return new StatusException(StatusCodes.BadWriteNotSupported);
                            default:
                                // Unknown CrossMeld numbers give BadUnexpectedError without
                                // keeping the original exception.
                                return new StatusException(StatusCodes.BadUnexpectedError);
                        }
                    }

                    return new StatusException(ex, StatusCodes.BadUnexpectedError);
                case TimeoutException _:
                    return new StatusException(StatusCodes.BadTimeout);
                case FormatException _:
                    return new StatusException(StatusCodes.BadTypeMismatch);
                default:
                    return new StatusException(StatusCodes.BadUnexpectedError);
            }
        }

        /// <summary>
        /// Handles an exception while writing.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="info">The variable that was written.</param>
        /// <param name="dataValue">The data value.</param>
        /// <param name="adsValue">The converted values that have been written to the controller.</param>
        private StatusException HandleException(Exception ex, KrlVariables.KrlVariableDataInfo info,
            DataValue dataValue, string[] adsValue)
        {
            var sameWithPreviousMessage = false;
            // Locking the variable's ErrorState makes the compare-and-store of LastWriteException
            // atomic when handlers for the same variable run concurrently.
            lock (info.ErrorState.Lock)
            {
                var currentException = ConvertException(ex, out var disableFutureWrite);

                // Errors are compared by message text only. On a repeat, the stored exception and
                // its disable flag are left as they were.
                if (info.ErrorState.LastWriteException?.Message != null
                    && info.ErrorState.LastWriteException.Message == currentException.Message)
                {
                    sameWithPreviousMessage = true;
                }
                else
                {
                    info.ErrorState.SetLastWriteException(currentException, disableFutureWrite);
                }
            }

            if (sameWithPreviousMessage)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"ERROR (again) Write {info.BrowseName}: \"{ex.Message}\"");
            }
            else
            {
                string disabledHint = "";
                // The hint reflects the stored flag, which may have been set by this error or by
                // an earlier one.
                if (info.ErrorState.DoNotWriteAnymore)
                {
                    disabledHint = " #(=>disabled for future write!)";
                }

                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(string.Format("Write {0}={1} format:({2}): \"{3}\" {4}",
                    info.BrowseName, dataValue, string.Join(",", adsValue), ex.Message, disabledHint));
            }

            // Returns the stored exception, not the freshly mapped one, so a repeated message
            // yields the previously stored instance.
            return info.ErrorState.LastWriteException;
        }
    }
}
