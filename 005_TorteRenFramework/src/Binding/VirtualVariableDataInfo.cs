/*
 * Holds a variable's value only in memory. The constructor publishes the initial value, reads
 * return the last published value, and writes publish a replacement. WriteAsync fills in a missing
 * source timestamp, then does one of three things: it replaces the whole value, replaces one array
 * element through WriteArrayElement, or sets a nested property through WritePropertyElement. Every
 * successful write ends in OnNext, so the last published value is the state that all the methods
 * share.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using TorteRen.Core.String;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using LandaliaLogger = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;
using NormeTra.UaServer;

namespace TorteRen.Framework.Binding
{
    public class VirtualVariableDataInfo : VariableDataInfoBase
    {
        private readonly IClock clock;

        public VirtualVariableDataInfo(DataAddress address, SourceProfile profile, Variant initialValue, Type systemDataType, IClock clock, Boolean isWriteAble = false) : base(address, profile, initialValue)
        {
            if(initialValue.IsNull)
            {
                LandaliaLogger.Warning($"The initial value of \"{address}\" should not be null!");
            }

            this.clock = clock;
            // isWriteAble only sets the advertised access level; WriteAsync itself does not
            // consult it.
            AccessLevel = isWriteAble ? AccessLevels.CurrentReadOrWrite : AccessLevels.CurrentRead;
            SourceDataType = systemDataType;

            if(initialValue.IsArray)
            {
                // Signed dimension lengths become UInt32, so a 3-by-4 initial array yields
                // Dimensions [3, 4].
                Dimensions = initialValue.Dimensions.Select(i => (UInt32)i).ToArray();
            }

            // Publishing here gives GetLastValue a value before the first read or write.
            OnNext(new DataValue(initialValue, clock.UtcNow));
        }

        public sealed override IVariableReader Reader { get; protected set; }

        protected sealed override IVariableWriter Writer { get; set; }

        public override Task<DataSourceValue> ReadAsync(Object callerState, TimeSpan maxAge)
        {
            return Task.FromResult(GetLastValue(callerState));
        }

        public override Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange, String elementName = null)
        {
            // DateTime.MinValue marks an unset timestamp, which is replaced with the current clock
            // time before the value is published.
            if(value.SourceTimestamp == DateTime.MinValue)
            {
                value.SourceTimestamp = clock.UtcNow;
            }

            // Array variables go through the element path with a range; without one the whole array is replaced.
            if (numericRange.IsEmpty == false && SourceDataType.IsArray)
            {
                return WriteArrayElement(value, numericRange);
            }
            else if (numericRange.IsEmpty && SourceDataType.IsArray)
            {
                OnNext(value);
                return Task.FromResult(new StatusCode(StatusCodes.Good));
            }
            else if (string.IsNullOrEmpty(elementName) == false)
            {
                // Only a value whose runtime type differs from SourceDataType is treated as a part
                // to set by name. A null value also qualifies, because null?.GetType() is null. A
                // value of the full type falls through and replaces everything.
                if (value.Value?.GetType() != SourceDataType)
                {
                    return WritePropertyElement(value, elementName);
                }
            }
         
            OnNext(value);

            return Task.FromResult(new StatusCode(StatusCodes.Good));
        }

        private Task<StatusCode> WriteArrayElement(DataValue value, NumericRange numericRange)
        {
            var v = this.GetLastValue(null);
            var arrayValue = v.DataValue;

            // Exactly one element must be addressed: the range's dimension count must equal the
            // stored value's rank, and Count must be 1. For example, index 2 on a one-dimensional
            // array passes, while 1:3 fails.
            if (numericRange.Dimensions != arrayValue.WrappedValue.ValueRank || numericRange.Count != 1)
            {
                return Task.FromResult(new StatusCode(StatusCodes.BadIndexRangeNoData));
            }

            var array = arrayValue.WrappedValue.ToVariantArray();
            int index = numericRange.Begin;
            if (index >= array.Length)
            {
                return Task.FromResult(new StatusCode(StatusCodes.BadIndexRangeNoData));
            }

            array[index] = value.WrappedValue;
                
            // The modified array is published with the timestamp of the written value.
            OnNext(new DataValue(array, value.SourceTimestamp));

            return Task.FromResult(new StatusCode(StatusCodes.Good));
        }

        private Task<StatusCode> WritePropertyElement(DataValue value, string elementName)
        {
            Stack<Tuple<PropertyInfo, Object>> propertyStack = new Stack<Tuple<PropertyInfo, Object>>();
            VariableName v = VariableName.Parse(elementName);

            // The base name parsed from elementName must equal this variable's OriginalName.
            if (OriginalName != v.GetBaseAccessName())
            {
                return Task.FromResult(new StatusCode(StatusCodes.BadNotWritable));
            }

            var lastVariant = this.GetLastValue(null);

            var current = lastVariant.DataValue.Value;

            if (current is ExtensionObject extensionObject)
            {
                // The extension object is unwrapped so that reflection walks the underlying body
                // rather than the wrapper.
                current = extensionObject.Body;
            }

            var currentType = SourceDataType;

            foreach (var subElement in v.SubElements)
            {
                var p = currentType.GetProperty(subElement);
                if (p != null)
                {
                     // Each step records the property and the object that owns it, so the chain
                     // can be written back from the innermost level outward.
                     propertyStack.Push(Tuple.Create(p, current));

                    current = p.GetValue(current);
                    currentType = p.PropertyType;
                    
                    continue;
                }

                // An unknown sub-element aborts the write before any property is set.
                return Task.FromResult(new StatusCode(StatusCodes.BadNotWritable));
            }

            var val = value.Value;

            while (propertyStack.Count > 0)
            {
                (PropertyInfo p, Object o) = propertyStack.Pop();
                p.SetValue(o, val);
                // The updated owner becomes the value for its parent's property, so changes to
                // value-type owners propagate up to the root.
                val = o;
            }
            
            // The root object is republished with the stored value's type info and without a
            // source timestamp.
            OnNext(new DataValue(new Variant(val, lastVariant.DataValue.WrappedValue.TypeInfo)));

            return Task.FromResult(new StatusCode(StatusCodes.Good));
        }
    }
}
