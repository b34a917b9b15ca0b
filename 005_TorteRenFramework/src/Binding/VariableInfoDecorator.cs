/*
 * Wraps an inner IVariableInfo and passes every metadata query straight through to it, while
 * values that cross the boundary go through conversions that subclasses supply. Reads
 * (InitialValue, ReadAsync, GetLastValue and WatchChanges) send inner values through
 * ConvertFromSource. Writes send values through ConvertToSource unless the write parameter is
 * marked raw. Assigning metadata through this class throws NotSupportedException, so the decorator
 * reports whatever the inner info reports. Decorators can wrap other decorators, and
 * GetRootVariableInfo walks that chain inward, while monitoring and binding creation are left
 * abstract.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using Landalia.Reactive;
using NormeTra.UaBase;
using NormeTra.UaServer;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Binding
{
    public abstract class VariableInfoDecorator : IVariableAccess
    {
        protected VariableInfoDecorator(IVariableInfo variableInfo)
        {
            // A null inner info is rejected here because every member below dereferences
            // InnerVariableInfo without a check.
            InnerVariableInfo = variableInfo ?? throw new ArgumentNullException(nameof(variableInfo));
        }

        public virtual Variant InitialValue
        {
            get
            {
                // Only a non-null inner initial value is converted; it is wrapped as a DataValue
                // inside a DataSourceValue so the same ConvertFromSource used for reads produces
                // the outer representation, while a null one returns Variant.Null without calling
                // the converter.
                if (InnerVariableInfo.InitialValue.IsNull == false)
                {
                    return ConvertFromSource(new DataSourceValue(InnerVariableInfo, new DataValue(InnerVariableInfo.InitialValue))).DataValue.WrappedValue;
                }

                return Variant.Null;
            }
        }

        public virtual TimeSpan MinimumSamplingInterval
        {
            get => InnerVariableInfo.MinimumSamplingInterval;
            // WatchChanges also uses this interval to throttle notifications; assigning it through
            // this class always throws, so the inner info's interval is the one in force.
            set => throw new NotSupportedException();
        }

        public virtual Type SourceDataType
        {
            get => InnerVariableInfo.SourceDataType;
            protected set => throw new NotSupportedException();
        }

        public virtual DataAddress Address
        {
            get => InnerVariableInfo.Address;
            protected set => throw new NotSupportedException();
        }

        public virtual string Description
        {
            get => InnerVariableInfo.Description;
            protected set => throw new NotSupportedException();
        }

        public virtual UInt32[] Dimensions
        {
            get => InnerVariableInfo.Dimensions;
            protected set => throw new NotSupportedException();
        }

        public virtual AccessLevels AccessLevel => InnerVariableInfo.AccessLevel;

        public virtual Boolean CanBeChunkRead => InnerVariableInfo.CanBeChunkRead;

        public virtual Boolean CanBeRead => InnerVariableInfo.CanBeRead;

        public virtual Boolean CanBeWrite => InnerVariableInfo.CanBeWrite;

        public virtual SourceProfile.SourceCapabilities Capabilities => InnerVariableInfo.Capabilities;

        /// <summary>
        /// StartIndex, EngineeringUnits and Profile are not virtual, so subclasses cannot change
        /// what they report.
        /// </summary>
        public UInt32 StartIndex => InnerVariableInfo.StartIndex;

        public virtual Boolean IsArray => InnerVariableInfo.IsArray;

        public IDictionary<string, EUInformation> EngineeringUnits => InnerVariableInfo.EngineeringUnits;

        public virtual GenericDataType GenericOpcType
        {
            get => InnerVariableInfo.GenericOpcType;
            protected set => throw new NotSupportedException();
        }

        public virtual String BrowseName => InnerVariableInfo.BrowseName;

        public virtual AbsoluteName AbsoluteName
        {
            get => InnerVariableInfo.AbsoluteName;
            protected set => throw new NotSupportedException();
        }

        public virtual LocalizedText DisplayName
        {
            get => InnerVariableInfo.DisplayName;
            protected set => throw new NotSupportedException();
        }

        public virtual String OriginalName
        {
            get => InnerVariableInfo.OriginalName;
            protected set => throw new NotSupportedException();
        }

        public SourceProfile Profile => InnerVariableInfo.Profile;

        public virtual async Task<DataSourceValue> ReadAsync(Object callerState, TimeSpan maxAge)
        {
            // ConfigureAwait(false) means the conversion below may run on a thread-pool thread
            // rather than the caller's context.
            var innerValue = await this.InnerVariableInfo.ReadAsync(callerState, maxAge).ConfigureAwait(false);
            var outerValue = this.ConvertFromSource(innerValue);
            return outerValue;
        }

        /// <summary>
        /// Starts as ExternalPolled; only derived classes in the same assembly can change it.
        /// </summary>
        public UpdateType UpdateType { get; private protected set; } = UpdateType.ExternalPolled;

        public virtual Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange, String elementName = null)
        {
            return this.InnerVariableInfo.WriteAsync(this.ConvertToSource(value), numericRange, elementName);
        }

        public Task<StatusCode> WriteAsync(WriteParameter writeParameter)
        {
            // A raw write parameter is forwarded untouched, skipping ConvertToSource; otherwise a
            // new parameter carries the converted value with the original variable info, range and
            // element name.
            if(writeParameter.RawValue)
            {
                return this.InnerVariableInfo.WriteAsync(writeParameter);
            }

            var wrappedValue = this.ConvertToSource(writeParameter.DataValue);
            var param = new WriteParameter(writeParameter.VariableInfo, wrappedValue, writeParameter.NumericRange, writeParameter.ElementName);
            return this.InnerVariableInfo.WriteAsync(param);
        }
        
        public ExpandedNodeId GetDataType()
        {
            // A ComplexObject source type whose generic type is not simple and carries a
            // DataTypeId reports that id; every other case asks the inner info to resolve the type
            // from SourceDataType.
            if (this.SourceDataType == typeof(ComplexObject) && this.GenericOpcType is GenericSimpleDataType == false && this.GenericOpcType != null && this.GenericOpcType.DataTypeId != null)
            {
                return this.GenericOpcType.DataTypeId;
            }

            return this.GetDataType(this.SourceDataType);
        }

        public ExpandedNodeId GetDataType(Type elementType)
        {
            return this.InnerVariableInfo.GetDataType(elementType);
        }

        public ExpandedNodeId GetVariableType()
        {
            // A VariableType set by a subclass takes precedence; when it is null, the inner info
            // derives the type from SourceDataType.
            return this.VariableType ?? this.InnerVariableInfo.GetVariableType(this.SourceDataType);
        }
        
        public ExpandedNodeId GetVariableType(Type elementType)
        {
            return this.InnerVariableInfo.GetVariableType(elementType);
        }

        public IVariableInfo GetInnerVariableInfo()
        {
            return this.InnerVariableInfo;
        }

        public virtual IVariableInfo GetRootVariableInfo()
        {
            var inner = this.InnerVariableInfo;
            // Walks inward until an info returns itself from GetInnerVariableInfo, which is taken
            // as the root; for D1 wrapping D2 wrapping B, where B returns B, the pairs go (D2,D1),
            // (B,D2), (B,B), and B is returned.
            IVariableInfo outerValue = this;
            while (inner != outerValue)
            {
                outerValue = inner;
                inner = inner.GetInnerVariableInfo();
            }

            return inner;
        }

        public DataSourceValue GetLastValue(object callerState)
        {
            return this.ConvertFromSource(this.InnerVariableInfo.GetLastValue(callerState));
        }

        /// <summary>
        /// ConvertFromSource is applied on every read path in this class and ConvertToSource on
        /// every non-raw write, so subclasses define the value mapping entirely through these two.
        /// </summary>
        public abstract DataSourceValue ConvertFromSource(DataSourceValue sourceValue);
        public abstract DataValue ConvertToSource(DataValue value);
        public abstract DataSourceValue GetValueFromSource(DataSourceValue sourceValue);
        public abstract DataValue GetValueFromSource(DataValue sourceValue);
        public abstract VariableBinding CreateBinding();
        public abstract VariableBinding CreateBinding(string browseName);

        /// <summary>
        /// Optional override consulted first by GetVariableType().
        /// </summary>
        protected ExpandedNodeId VariableType;

        #region IUaNode implementation

        public abstract StatusCode StartMonitoring(MonitoredItemHandle itemHandle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback);

        public abstract StatusCode StopMonitoring(MonitoredItemHandle itemHandle);

        public abstract StatusCode ModifyMonitoring(MonitoredItemHandle itemHandle, MonitoredItemModifyRequest settings);

        public abstract StatusCode SetMonitoringMode(MonitoredItemHandle itemHandle, MonitoringMode monitoringMode);

        #endregion
        /// <summary>
        /// Observable of updates on current value.
        /// </summary>
        /// <returns>Returns an observable that wraps the source variable info.</returns>
        public virtual IObservable<DataSourceValue> WatchChanges()
        {
            // The inner change stream is sampled over MinimumSamplingInterval on the default
            // scheduler before each item is converted to the outer representation.
            return this.InnerVariableInfo.WatchChanges()
                .SampleFirst(this.MinimumSamplingInterval, DefaultScheduler.Instance)
                .Select(this.ConvertFromSource);
        }

        /// <summary>
        /// Assigned once in the constructor and never null afterwards.
        /// </summary>
        protected IVariableInfo InnerVariableInfo { get;}
    }
}
