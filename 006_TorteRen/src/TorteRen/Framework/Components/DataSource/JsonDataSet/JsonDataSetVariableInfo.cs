/*
 * Exposes one data point as a variable in one of two modes. Without a link the point's own text
 * value, converted to the type named in DataType, is the variable's value; reads return the last
 * value, and Update pushes a new one. With a link, type, dimensions, capabilities and defaults
 * come from the linked variable, and reads, writes and change watching are forwarded to it, with
 * the point able to withhold write access and override the sampling interval and description.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration;
using TorteRen.Framework.SourceProfiles;
using NormeTra.UaBase;
using NormeTra.UaServer;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet
{
    // The variable of one data point: holds the point's value, or forwards to the variable the point links to.
    public class JsonDataSetVariableInfo : VariableDataInfoBase
    {
        /// <summary>
        /// Null in the first mode; every override checks it to choose between the stored value and
        /// forwarding.
        /// </summary>
        private readonly IVariableInfo linkedVariableInfo;

        public JsonDataSetVariableInfo(DataAddress address, IVariableReader reader, IVariableWriter writer, DataPoint dataPoint)
            : base(address, JsonDataSetSourceProfile.Instance, ToVariant(dataPoint))
        {
            Reader = reader ?? throw new ArgumentNullException(nameof(reader));
            Writer = writer ?? throw new ArgumentNullException(nameof(writer));
            DataPoint = dataPoint;
            Description = dataPoint.Description;
            SourceDataType = GetSourceDataType(dataPoint);
            // WriteAble decides between read-only and read-write access for a point that keeps its
            // own value.
            AccessLevel = dataPoint.WriteAble ? AccessLevels.CurrentReadOrWrite : AccessLevels.CurrentRead;
            if (dataPoint.MinSampleTime > 0)
            {
                // A MinSampleTime of 0 or less keeps the base class default; 250 gives an interval
                // of 250 ms.
                MinimumSamplingInterval = TimeSpan.FromMilliseconds(dataPoint.MinSampleTime);
            }

            // Publishes the converted value under the point's SourceTimestamp, so a read right
            // after construction has a value.
            OnNext(new DataValue(InitialValue, dataPoint.SourceTimestamp));
        }

        public JsonDataSetVariableInfo(DataAddress address, IVariableReader reader, IVariableWriter writer, IVariableInfo linked, DataPoint dataPoint)
            : base(address, JsonDataSetSourceProfile.Instance, linked.InitialValue)
        {
            Reader = reader ?? throw new ArgumentNullException(nameof(reader));
            Writer = writer ?? throw new ArgumentNullException(nameof(writer));
            linkedVariableInfo = linked;
            DataPoint = dataPoint;
            Description = dataPoint.Description ?? linked.Description;
            SourceDataType = linked.SourceDataType;
            Dimensions = linked.Dimensions;
            Capabilities = linked.Capabilities;
            // A point that is not writable removes CurrentWrite from the linked access level; a
            // read-write linked variable then shows read-only here.
            AccessLevel = dataPoint.WriteAble ? linked.AccessLevel : linked.AccessLevel & ~AccessLevels.CurrentWrite;
            MinimumSamplingInterval = dataPoint.MinSampleTime > 0 ? TimeSpan.FromMilliseconds(dataPoint.MinSampleTime) : linked.MinimumSamplingInterval;
        }

        public DataPoint DataPoint { get; private set; }

        public override GenericDataType GenericOpcType => linkedVariableInfo?.GenericOpcType;

        public sealed override IVariableReader Reader { get; protected set; }

        protected sealed override IVariableWriter Writer { get; set; }

        public override ExpandedNodeId GetDataType() => linkedVariableInfo?.GetDataType() ?? base.GetDataType();

        public override async Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge)
        {
            // The value of a point lives in this info; no reader serves the JSON data sets.
            if (linkedVariableInfo == null)
            {
                return GetLastValue(callerState);
            }

            var value = await linkedVariableInfo.ReadAsync(callerState, maxAge);
            // The linked value is wrapped again with this info as its source, so callers see the
            // point's variable, not the linked one.
            return new DataSourceValue(this, value.DataValue, callerState);
        }

        public override Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange, string elementName = null)
        {
            if (linkedVariableInfo == null)
            {
                return base.WriteAsync(value, numericRange, elementName);
            }

            // When CanBeWrite is false the write is refused with BadNotWritable and the linked
            // variable is not touched.
            return CanBeWrite ? linkedVariableInfo.WriteAsync(value, numericRange, elementName) : Task.FromResult(new StatusCode(StatusCodes.BadNotWritable));
        }

        public override IObservable<DataSourceValue> WatchChanges() => linkedVariableInfo?.WatchChanges() ?? base.WatchChanges();

        /// <summary>
        /// Replaces the point and publishes its converted value with the given timestamp.
        /// </summary>
        public void Update(DataPoint dataPoint, DateTime timestamp)
        {
            DataPoint = dataPoint;
            Description = dataPoint.Description;
            OnNext(new DataValue(ToVariant(dataPoint), timestamp));
        }

        // DataType holds the CLR type name the value was stored with (typeof(T).Name), e.g. "Int32"; without one the value is a string.
        private static Type GetSourceDataType(DataPoint dataPoint)
            => string.IsNullOrEmpty(dataPoint.DataType) ? typeof(string) : Type.GetType("System." + dataPoint.DataType) ?? typeof(string);

        /// <summary>
        /// Turns the point's text value into the type from GetSourceDataType using the invariant
        /// culture; for example, DataType "Int32" and Value "42" give the integer 42.
        /// </summary>
        private static Variant ToVariant(DataPoint dataPoint)
        {
            if (dataPoint.Value == null)
            {
                // A point with no value gives a null variant, which is not treated as an error.
                return Variant.Null;
            }

            try
            {
                return new Variant(Convert.ChangeType(dataPoint.Value, GetSourceDataType(dataPoint), CultureInfo.InvariantCulture));
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, $"The value \"{dataPoint.Value}\" of the data point {dataPoint.Id} is no {dataPoint.DataType}!");
                return Variant.Null;
            }
        }
    }
}
