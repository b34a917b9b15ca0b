/*
 * Base for a variable that can be read, written and watched. The constructor checks the profile
 * and the address fragment, then seeds a BehaviorSubject with the initial value or a waiting
 * status. Reads go through the subclass's Reader, and each read result is pushed into that
 * subject. Writes go through Writer, and a successful write is echoed into the subject when the
 * source reports data changes. WatchChanges and GetLastValue both read from the same subject, so
 * they see every pushed value, and Dispose releases it.
 */
using TorteRen.Core.Trace;
using OpcTrace = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Object;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using Landalia.Reactive.Logger;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.DataInfo.Variable
{
    [DebuggerDisplay("{BrowseName} {Address,nq}")]
    public abstract class VariableDataInfoBase : DataInfo, IVariableInfo, IDisposable
    {
        /// <summary>
        /// Backing store for MinimumSamplingInterval, filled in the constructor from the profile's
        /// own minimum sampling interval.
        /// </summary>
        protected TimeSpan InternalMinimumSamplingInterval;

        /// <summary>
        /// An empty array means a scalar value, which makes IsArray false.
        /// </summary>
        public uint[] Dimensions { get; protected set; } = Array.Empty<uint>();

        /// <summary>
        /// By default the variable is read-only, so CanBeWrite stays false until a subclass adds
        /// CurrentWrite.
        /// </summary>
        public AccessLevels AccessLevel { get; protected set; } = AccessLevels.CurrentRead;

        public IDictionary<string, EUInformation> EngineeringUnits { get; protected set; } = new Dictionary<string, EUInformation>();

        public UpdateType UpdateType { get; protected set; } = UpdateType.ExternalPush;

        protected VariableDataInfoBase(DataAddress address, SourceProfile profile, Variant initialValue)
            : base(address, profile)
        {
            if (profile is not VariableSourceProfile && profile is not ObjectSourceProfile)
            {
                throw new ArgumentException(nameof(profile));
            }

            // The fragment has to name the variable inside the address, otherwise construction
            // fails.
            if (!address.HasFragment)
            {
                throw new ArgumentException(
                    $"The address {address} has no valid fragment! A VariableDataInfo needs a fragment with a variable name!",
                    nameof(address));
            }

            InitialValue = initialValue;

            // Example: an initial value of 5 becomes a DataValue of 5 with status
            // UncertainInitialValue. A null initial value gives an empty DataValue with
            // BadWaitingForInitialData.
            var coreValue = !InitialValue.IsNull ? new DataValue(InitialValue) { StatusCode = StatusCodes.UncertainInitialValue } :
                new(StatusCodes.BadWaitingForInitialData);

            // The subject always holds a current value, so GetLastValue and new watchers get this
            // seed until the first OnNext.
            ValueChangeSubject = new BehaviorSubject<DataValue>(coreValue);
            Capabilities = profile.Capabilities;

            // Only the two profile kinds accepted above carry a sampling interval, and it is taken
            // from whichever one was supplied.
            InternalMinimumSamplingInterval = Profile switch
            {
                ObjectSourceProfile p => p.MinimumSamplingInterval,
                VariableSourceProfile p => p.MinimumSamplingInterval,
                _ => throw new ArgumentOutOfRangeException(nameof(Profile)),
            };
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public SourceProfile.SourceCapabilities Capabilities { get; protected set; }

        public Type SourceDataType { get; protected set; }

        public virtual GenericDataType? GenericOpcType => null;

        public uint StartIndex { get; protected set; }

        public bool IsArray => Dimensions.Length != 0;

        public Variant InitialValue { get; }

        public virtual TimeSpan MinimumSamplingInterval { get => InternalMinimumSamplingInterval; protected set => InternalMinimumSamplingInterval = value; }

        /// <summary>
        /// maxAge and callerState are handed to the Reader unchanged. Without Read capability, a
        /// source with DataChangeNotify answers from the cached last value, and any other source
        /// answers BadNotReadable.
        /// </summary>
        public virtual async Task<DataSourceValue> ReadAsync(object? callerState, TimeSpan maxAge)
        {
            if (Capabilities.HasFlag(SourceProfile.SourceCapabilities.Read))
            {
                var dataSourceValue = await Reader.ReadAsync(new ReadParameter(this, callerState, maxAge));
                // Publishing the fresh value keeps watchers and later GetLastValue calls in step
                // with explicit reads.
                OnNext(dataSourceValue.DataValue);
                return dataSourceValue;
            }
            if (Capabilities.HasFlag(SourceProfile.SourceCapabilities.DataChangeNotify) || Capabilities.HasFlag(SourceProfile.SourceCapabilities.Read))
            {
                return GetLastValue(callerState);
            }

            return new DataSourceValue(this, new DataValue(StatusCodes.BadNotReadable), callerState);
        }

        public virtual async Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange, string? elementName = null)
        {
            if (!Capabilities.HasFlag(SourceProfile.SourceCapabilities.Write))
            {
                return StatusCodes.BadNotWritable;
            }

            // When no element name is given, the parameter is built without one.
            var parameter = elementName != null ? new WriteParameter(this, value, numericRange, elementName) : new WriteParameter(this, value, numericRange);

            var result = await WriteAsync(parameter);

            if (result.IsGood())
            {
                // The written value is echoed to watchers only when the source reports changes;
                // otherwise the cached value stays as it was.
                if ((Capabilities & SourceProfile.SourceCapabilities.DataChangeNotify) != 0)
                {
                    OnNext(value);
                }

                return StatusCodes.Good;
            }

            return result;
        }

        /// <summary>
        /// Turns Writer failures into status codes. A StatusException keeps its own code, and any
        /// other exception is logged and mapped to BadUnexpectedError.
        /// </summary>
        public async Task<StatusCode> WriteAsync(WriteParameter writeParameter)
        {
            try
            {
                await Writer.WriteAsync(writeParameter);
                return StatusCodes.Good;
            }
            catch (StatusException exception)
            {
                return exception.StatusCode;
            }
            catch (Exception exception)
            {
                OpcTrace.Error(exception, "Write impossible!");
                return StatusCodes.BadUnexpectedError;
            }
        }

        /// <summary>
        /// Both the source capability and the node access level must allow the operation.
        /// </summary>
        public virtual bool CanBeRead => Capabilities.HasFlag(SourceProfile.SourceCapabilities.Read) && AccessLevel.HasFlag(AccessLevels.CurrentRead);

        public virtual bool CanBeWrite => Capabilities.HasFlag(SourceProfile.SourceCapabilities.Write) && AccessLevel.HasFlag(AccessLevels.CurrentWrite);

        public virtual bool CanBeChunkRead => Capabilities.HasFlag(SourceProfile.SourceCapabilities.ChunkRead) && CanBeRead;

        /// <summary>
        /// The generic OPC type's DataTypeId is used only for a non-simple generic type that has a
        /// non-null id; in every other case SourceDataType is mapped through VariableHelper.
        /// </summary>
        public virtual ExpandedNodeId GetDataType() => GenericOpcType is null or GenericSimpleDataType || GenericOpcType.DataTypeId == null ? GetDataType(SourceDataType) : GenericOpcType.DataTypeId;

        public virtual ExpandedNodeId GetVariableType() => GetVariableType(SourceDataType);

        public virtual VariableBinding CreateBinding() => new VariableBinding(this);

        public VariableBinding CreateBinding(string? browseName) => CreateBinding().SetBrowseName(browseName);

        public IVariableInfo GetInnerVariableInfo() => this;

        public IVariableInfo GetRootVariableInfo() => this;

        private IObservable<DataSourceValue>? watchChanges;

        public virtual IObservable<DataSourceValue> WatchChanges()
        {
            // Without change notification the stream never emits and never completes.
            if (!Capabilities.HasFlag(SourceProfile.SourceCapabilities.DataChangeNotify))
            {
                return Observable.Never<DataSourceValue>();
            }

            // Built once and cached, so repeated calls return the same pipeline. Because it comes
            // from a BehaviorSubject, each new subscriber gets the current value at once. Each
            // value is logged at Debug level under a name that includes the address.
            return watchChanges ??= ValueChangeSubject
                .AsObservable()
                .Select(value => new DataSourceValue(this, value, null))
                .Log(OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance, $"watchChanges_{Address}", LogLevel.Debug, null, value => value.DataValue.WrappedValue.ToString(), null);
        }

        public virtual ExpandedNodeId GetDataType(Type sourceType) => VariableHelper.GetDataTypeId(sourceType);

        public virtual ExpandedNodeId GetVariableType(Type sourceType) => VariableHelper.GetKnownVariableTypeId(sourceType);

        public abstract IVariableReader Reader { get; protected set; }

        protected abstract IVariableWriter Writer { get; set; }

        /// <summary>
        /// The value comes from the subject, so after Dispose, reading it raises
        /// ObjectDisposedException.
        /// </summary>
        public DataSourceValue GetLastValue(object? callerState) => new(this, ValueChangeSubject.Value, callerState);

        private BehaviorSubject<DataValue> ValueChangeSubject { get; }

        /// <summary>
        /// Only managed state is released; the subject is disposed only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ValueChangeSubject.Dispose();
            }
        }

        /// <summary>
        /// Single entry point for pushing values to watchers and updating the cached last value.
        /// </summary>
        protected void OnNext(DataValue value) => ValueChangeSubject.OnNext(value);
    }
}
