/*
 * Reads variable values from WMI for the source profile. Each single read checks the address and
 * then works on the thread pool. An address with a query runs it through a searcher and converts
 * the result by the declared data type in GetVariant. An address without one enumerates instances
 * of the class named by its path and returns the fragment property. Failures become status codes
 * rather than exceptions, and WatchChanges never emits, so values arrive only through reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using Landalia.UaLandaliaManagement;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.Windows.Wmi
{
    internal class WmiVariableReader : IVariableReader<WinWmiVariableSourceProfile>
    {
        private readonly IClock clock;

        public WmiVariableReader(IClock clock)
        {
            // The clock supplies the source timestamp of every value that is read successfully.
            this.clock = clock;
        }

        public WinWmiVariableSourceProfile Profile => WinWmiVariableSourceProfile.Instance;

        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            var variableInfo = readParameter.VariableInfo;
            var callerState = readParameter.CallerState;

            // This runs on the caller's thread outside the try, so whatever it throws reaches the
            // caller directly instead of becoming a status code.
            Profile.VerifyAddress(variableInfo.Address);

            return Task.Run(() =>
            {
                try
                {
                    if (variableInfo.Address.HasQuery)
                    {
                        // A query result is converted by the declared SourceDataType; the scalar
                        // and plain array types take the fragment's property of the first result
                        // object. Unknown types give the string "Error" instead of a failure.
                        var queryString = variableInfo.Address.Query;
                        var wmi = new ManagementObjectSearcher(queryString);
                        // Get runs the query; the resulting collection is what GetVariant reads
                        // from.
                        var result = wmi.Get();
                        var variant = GetVariant(variableInfo.SourceDataType, result, variableInfo.Address.Fragment);
                        return new DataSourceValue(variableInfo, new DataValue(variant, clock.UtcNow), callerState);
                    }
                    else
                    {
                        // The local path without its leading slash names the WMI class, and the
                        // fragment names the property to read.
                        var queryPath = variableInfo.Address.NormalizedLocalPath.TrimStart('/');
                        var queryField = variableInfo.Address.Fragment;
                        var managementInformation = new ManagementClass(queryPath);
                        var instances = managementInformation.GetInstances();
                        // The first instance read without an exception gives the result. An
                        // instance that throws is logged and the next one is tried; with no
                        // instances, or all of them failing, the result is BadNotReadable.
                        foreach (ManagementObject mo in instances)
                        {
                            try
                            {
                                var property = mo.Properties[queryField];
                                // A property with no CIM type yields a null value that still
                                // carries a timestamp.
                                if (property.Type == CimType.None)
                                {
                                    return new DataSourceValue(variableInfo,
                                        new DataValue(Variant.Null, clock.UtcNow),
                                        callerState);
                                }
                                else
                                {
                                    // Array elements are joined into one string with "|" after
                                    // each element, so {1, 2} becomes "1|2|".
                                    var value = property.IsArray 
                                        ? (mo[queryField] as Array).Cast<object>().Aggregate(string.Empty, (current, element) => current + element + "|") 
                                        : mo[queryField];
                                    return new DataSourceValue(variableInfo,
                                        new DataValue(new Variant(value, TypeInfo.Construct(value)), clock.UtcNow),
                                        callerState);
                                }
                            }
                            catch (ManagementException ex)
                            {
                                TraceModule.Warning($"An error occurred while querying for WMI data: {ex.Message} - {ex.ErrorInformation}");
                            }
                            catch (Exception ex)
                            {
                                TraceModule.Error(ex.Message);
                            }
                        }
                        
                        return new DataSourceValue(variableInfo, new DataValue(StatusCodes.BadNotReadable), callerState);
                    }
                }
                catch (Exception e)
                {
                    // Anything else that fails, including bad casts in GetVariant, becomes
                    // BadUnexpectedError.
                    TraceModule.Warning(e, "An error occurred while reading WMI data.");
                    return new DataSourceValue(variableInfo, new DataValue(StatusCodes.BadUnexpectedError), callerState);
                }
            });
        }

        /// <summary>
        /// Reads one after another, each as the single read does.
        /// </summary>
        public async Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters, CancellationToken cancellationToken)
        {
            var values = new List<DataSourceValue>();
            foreach (var readParameter in readParameters)
            {
                // Cancellation is checked only before each read; if it fires, the values already
                // read are discarded along with the exception.
                cancellationToken.ThrowIfCancellationRequested();
                values.Add(await ReadAsync(readParameter).ConfigureAwait(false));
            }

            return values;
        }

        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> bindings)
        {
            // The observable never emits and never completes.
            return System.Reactive.Linq.Observable.Never<DataSourceValue>();
        }

        public void Setup()
        {
        }

        public void Shutdown()
        {
        }

        #region private methods
        /// <summary>
        /// The two structured array types are built from every result object. The scalar and plain
        /// array types take the field from the first object, and DateTime always reads InstallDate
        /// whatever the field.
        /// </summary>
        private Variant GetVariant(Type dataType, object value, string field)
        {
            if (dataType == typeof(PartitionInformation[]))
            {
                var list = ((ManagementObjectCollection)value).OfType<ManagementObject>()
                    .Select(m => new PartitionInformation
                    {
                        Name = m["Name"].ToString(),
                        VolumeLabel = m["VolumeName"]?.ToString(),
                        FileSystem = m["FileSystem"]?.ToString(),
                        Size = Convert.ToUInt64(m["Size"], CultureInfo.InvariantCulture),
                        FreeSpace = Convert.ToUInt64(m["FreeSpace"], CultureInfo.InvariantCulture),
                    })
                    .ToArray();

                return new Variant(list, TypeInfo.Construct(list));
            }
            else if (dataType == typeof(ServiceResource[]))
            {
                var services = ((ManagementObjectCollection)value)
                    .Cast<ManagementObject>()
                    .Select(mo => new ServiceResource()
                    {
                        Name = mo["Name"].ToString(),
                        PID = (uint)mo["ProcessId"],
                        DisplayName = mo["DisplayName"].ToString(),
                        StartType = mo["StartMode"].ToString(),
                        Status = (bool)mo["Started"] == true ? "Running" : "Stopped",
                        User = mo["StartName"]?.ToString() ?? "n/a",
                        Description = mo["Description"]?.ToString() ?? "n/a"
                    })
                    .ToArray();

                return new Variant(services, TypeInfo.Construct(services));
            }
            else if (dataType == typeof(int))
            {
                // These are unboxing casts: the boxed value must have exactly this type, or an
                // InvalidCastException ends in BadUnexpectedError.
                return new Variant((int)GetFirstValue(value, field));
            }
            else if (dataType == typeof(long))
            {
                return new Variant((long)GetFirstValue(value, field));
            }
            else if (dataType == typeof(string))
            {
                return new Variant((string)GetFirstValue(value, field));
            }
            else if (dataType == typeof(string[]))
            {
                return new Variant((string[])GetFirstValue(value, field));
            }
            else if (dataType == typeof(byte[]))
            {
                return new Variant((byte[])GetFirstValue(value, field));
            }
            else if (dataType == typeof(UInt64))
            {
                // Unlike the casts, Convert accepts any convertible numeric value and turns null
                // into 0.
                return new Variant(Convert.ToUInt64(GetFirstValue(value, field)));
            }
            else if (dataType == typeof(double))
            {
                return new Variant((double)GetFirstValue(value, field));
            }
            else if (dataType == typeof(DateTime))
            {
                var installDate = ((ManagementObjectCollection)value).OfType<ManagementObject>()
                    .Select(m => m["InstallDate"]).FirstOrDefault() ?? "";
                var dateTime = ManagementDateTimeConverter.ToDateTime((string)installDate);
                return new Variant(dateTime, TypeInfo.Construct(dateTime));
            }
            return new Variant("Error");
        }

        /// <summary>
        /// The property named by the fragment of the first object the query returns; null when it
        /// returns none.
        /// </summary>
        private static object GetFirstValue(object value, string field)
        {
            return ((ManagementObjectCollection)value).OfType<ManagementObject>().Select(m => m[field]).FirstOrDefault();
        }

        #endregion
    }
}
