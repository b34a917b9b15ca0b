/*
 * Wraps an inner variable description and lets callers override its name, address, description,
 * dimensions, display name, sampling interval, original name and source type with local values
 * that fall back to the inner ones while unset. Fluent setters return the same instance, so
 * settings can be chained before CreateVariableSettings builds node settings from it. Child
 * bindings for array elements, structure fields, encodeable properties and engineering-unit
 * properties are resolved by splitting dotted element paths one segment at a time. Reads, writes
 * and monitoring pass through the inner source after capability checks, and every monitored item
 * shares one subscription to the sampled change stream. Debug-only checks log mismatches between
 * received values and the declared type.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using Landalia.Reactive;
using NormeTra.UaBase;
using TypeInfo = NormeTra.UaBase.TypeInfo;
using NormeTra.UaServer;
using ThreeDCartesianCoordinates = NormeTra.UaBase.ThreeDCartesianCoordinates;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Binding
{
	[DebuggerDisplay("{BrowseName} {NodeId,nq}")]
	public class VariableBinding : VariableInfoDecorator, IDisposable
	{
		/// <summary>
		/// When false, GetElementBindings, GetFieldBindings and GetPropertyBindings all return
		/// empty results, so no child nodes are exposed.
		/// </summary>
		public bool ExposesItsElements { get; set; } = true;

		/// <summary>
		/// Largest one-dimensional array length for which GetElementBindings creates per-element
		/// bindings; longer or multi-dimensional arrays expose no elements.
		/// </summary>
		protected uint ExposeArrayElementsCount { get; set; } = 32u;

		/// <summary>
		/// Bits set here are cleared from the inner access level by AccessLevel; MaskAccessLevel
		/// only ORs bits in, so masking accumulates and this class never removes a mask bit again.
		/// </summary>
		protected AccessLevels MaskedAccessLevels;

		/// <summary>
		/// Each override field below stays null (the interval stays zero) until its setter receives
		/// a value that differs from the inner one; the getter then returns the override instead of
		/// the base value.
		/// </summary>
		private AbsoluteName absoluteName;

		private DataAddress address;

		private string description;

		private uint[] dimensions;

		private LocalizedText displayName;

		private TimeSpan minimumSamplingInterval;

		private string originalName;

		private Type systemType;

		/// <summary>
		/// One subscription to WatchChanges that feeds every monitored item; it is null while no
		/// item is registered.
		/// </summary>
		private IDisposable watchSubscription;

		/// <summary>
		/// Keyed by monitored item id, with a concurrency level of 2 and an initial capacity of 11.
		/// </summary>
		private ConcurrentDictionary<uint, MonitoredItemBindingWrapper> MonitoredItems { get; } = new(2, 11);

		public VariableBinding(IVariableInfo variableInfo)
			: base(variableInfo)
		{
			// The type is copied into this binding's own property so that it can be read without
			// going through the inner info.
			GenericOpcType = variableInfo.GenericOpcType;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// The finalizer is suppressed because Dispose(bool) has already released the
			// subscription.
			GC.SuppressFinalize(this);
		}

		public sealed override AbsoluteName AbsoluteName
		{
			get
			{
				return absoluteName ?? base.AbsoluteName;
			}
			protected set
			{
				// Only a name or namespace that differs from the inner one is stored; assigning a
				// name equal to the inner one leaves any earlier override unchanged.
				if (base.AbsoluteName.Name != value.Name || base.AbsoluteName.NamespaceUri != value.NamespaceUri)
				{
					absoluteName = value;
				}
			}
		}

		/// <summary>
		/// Any bit set in MaskedAccessLevels is cleared from the inner level, and bits not set in
		/// the mask pass through unchanged.
		/// </summary>
		public sealed override AccessLevels AccessLevel => (AccessLevels)((byte)base.AccessLevel & (byte)~(byte)MaskedAccessLevels);

		public sealed override DataAddress Address
		{
			get
			{
				return address ?? base.Address;
			}
			protected set
			{
				// Uses Equals rather than reference comparison, so an address equal to the inner
				// one is not stored.
				if (!base.Address.Equals(value))
				{
					address = value;
				}
			}
		}

		public sealed override string BrowseName => AbsoluteName.Name;

		public sealed override string Description
		{
			get
			{
				return description ?? base.Description;
			}
			protected set
			{
				if (base.Description != value)
				{
					description = value;
				}
			}
		}

		public sealed override uint[] Dimensions
		{
			get
			{
				return dimensions ?? base.Dimensions;
			}
			protected set
			{
				// The comparison is by array reference, so a new array with the same contents as
				// the inner one is still stored as an override.
				if (base.Dimensions != value)
				{
					dimensions = value ?? throw new ArgumentNullException(nameof(value));
				}
			}
		}

		public sealed override LocalizedText DisplayName
		{
			get
			{
				// Precedence is an explicit display name first, then the name of a local
				// AbsoluteName override, then the inner display name; a renamed binding therefore
				// shows its new browse name unless a display name was set.
				return displayName ?? ((absoluteName?.Name != null) ? new LocalizedText(absoluteName.Name) : base.DisplayName);
			}
			protected set
			{
				if (base.DisplayName != value)
				{
					displayName = value;
				}
			}
		}

		public sealed override GenericDataType GenericOpcType { get; protected set; }

		/// <summary>
		/// A scalar has an empty dimensions array, so any non-empty array marks an array variable.
		/// </summary>
		public override bool IsArray => Dimensions.Length != 0;

		public sealed override TimeSpan MinimumSamplingInterval
		{
			get
			{
				// Zero or a negative value means no override, so the inner interval is returned;
				// for example, with an inner interval of 100 ms, setting 50 ms throws and setting
				// 200 ms is stored.
				if (!(minimumSamplingInterval > TimeSpan.Zero))
				{
					return base.MinimumSamplingInterval;
				}
				return minimumSamplingInterval;
			}
			set
			{
				if (value < base.MinimumSamplingInterval)
				{
					throw new ArgumentException("The minSamplingInterval of the binding has to be longer the the sampling interval " + string.Format("{0} of the variable info!", base.MinimumSamplingInterval));
				}
				minimumSamplingInterval = value;
			}
		}

		public NodeId NodeId { get; set; }

		public sealed override string OriginalName
		{
			get
			{
				return originalName ?? base.OriginalName;
			}
			protected set
			{
				if (base.OriginalName != value)
				{
					originalName = value;
				}
			}
		}

		public sealed override Type SourceDataType
		{
			get
			{
				return systemType ?? base.SourceDataType;
			}
			protected set
			{
				if (base.SourceDataType != value)
				{
					systemType = value;
				}
			}
		}

		/// <summary>
		/// Switches to a plain data variable and turns off element exposure, so no child nodes are
		/// generated for it.
		/// </summary>
		public VariableBinding AsBaseVariable()
		{
			VariableType = VariableTypeIds.BaseDataVariableType;
			ExposesItsElements = false;
			return this;
		}

		/// <summary>
		/// Switches to a property node; properties do not expose elements either.
		/// </summary>
		public VariableBinding AsProperty()
		{
			VariableType = VariableTypeIds.PropertyType;
			ExposesItsElements = false;
			return this;
		}

		/// <summary>
		/// Identity conversion; subclasses override this hook, and both GetValueFromSource
		/// overloads apply it after the inner conversion.
		/// </summary>
		public override DataSourceValue ConvertFromSource(DataSourceValue sourceValue)
		{
			return sourceValue;
		}

		public override DataValue ConvertToSource(DataValue value)
		{
			return value;
		}

		/// <summary>
		/// Returns this instance instead of a copy, so the named overload renames this binding in
		/// place with a null namespace.
		/// </summary>
		public override VariableBinding CreateBinding()
		{
			return this;
		}

		public override VariableBinding CreateBinding(string name)
		{
			AbsoluteName = new AbsoluteName(name, null);
			return this;
		}

		public VariableSettingsBuilder CreateVariableSettings(IFrameworkNodeManager nodeManager)
		{
			// An explicitly set VariableType takes priority over the one derived by
			// GetVariableType.
			return new VariableSettingsBuilder(nodeManager).From(this).WithDataType(GetDataType()).WithVariableTypeId(VariableType ?? GetVariableType(), true);
		}

		public VariableBinding GetElementBinding(uint arrayIndex)
		{
			// A single index only resolves on a one-dimensional binding, because GetElementBinding
			// returns null when the index count differs from the rank.
			return GetElementBinding("", new uint[] { arrayIndex });
		}

		public VariableBinding GetElementBinding(string elementPath)
		{
			return GetElementBinding(elementPath, Array.Empty<uint>());
		}

		/// <summary>
		/// For example, with the path "Position.X" on a structure, the first segment "Position"
		/// becomes a field binding, which then resolves "X". An array index is used only when this
		/// binding has dimensions; on a scalar the index is ignored and only the path is resolved.
		/// A blank path with no usable index returns null.
		/// </summary>
		public virtual VariableBinding GetElementBinding(string elementPath, uint[] arrayIndex)
		{
			if (Dimensions.Length != 0 && arrayIndex.Length != 0)
			{
				if (Dimensions.Length != arrayIndex.Length)
				{
					return null;
				}
				VariableBinding arrayElementBinding = CreateArrayElementBinding(arrayIndex);
				if (string.IsNullOrEmpty(elementPath))
				{
					return arrayElementBinding;
				}
				return arrayElementBinding.GetElementBinding(elementPath);
			}
			if (string.IsNullOrWhiteSpace(elementPath))
			{
				return null;
			}
			string elementName = SplitElementPath(elementPath, out var restPath);
			VariableBinding elementBinding = null;
			if (GenericOpcType?.TypeClass == GenericDataTypeClass.Structure)
			{
				elementBinding = CreateFieldBinding(GenericOpcType, elementName);
			}
			else if (typeof(IEncodeable).IsAssignableFrom(SourceDataType))
			{
				elementBinding = CreatePropertyBinding(SourceDataType, elementName);
			}
			// Engineering units are tried only when no field or property matched; the unit binding
			// is returned at once and any remaining path is ignored.
			if (elementBinding == null && EngineeringUnits.ContainsKey(elementName))
			{
				return new EuInformationBinding(this, elementName, EngineeringUnits[elementName], new DateTimeClock());
			}
			if (!string.IsNullOrEmpty(restPath))
			{
				// An unresolved segment yields null, and the null-conditional call passes that
				// null on instead of throwing.
				return elementBinding?.GetElementBinding(restPath);
			}
			return elementBinding;
		}

		/// <summary>
		/// Children are built by shape: array elements for small one-dimensional arrays, otherwise
		/// structure fields or encodeable properties, then engineering-unit properties suited to
		/// the parent variable type.
		/// </summary>
		public virtual VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
		{
			if (parentVariableTypeId == null)
			{
				throw new ArgumentNullException("parentVariableTypeId");
			}
			if (!ExposesItsElements)
			{
				return Array.Empty<VariableBinding>();
			}
			List<VariableBinding> list = new List<VariableBinding>();
			Type type = SourceDataType;
			if (Dimensions.Length != 0)
			{
				if (Dimensions.Length != 1 || Dimensions[0] > ExposeArrayElementsCount)
				{
					return Array.Empty<VariableBinding>();
				}
				for (uint index = 0u; index < Dimensions[0]; index++)
				{
					// Indices are offset by StartIndex; for example, Dimensions {3} with
					// StartIndex 1 produces elements 1, 2 and 3.
					list.Add(CreateArrayElementBinding(new uint[1] { index + StartIndex }));
				}
			}
			else
			{
				// Structure fields are exposed only under a BaseDataVariableType parent, while
				// encodeable properties are exposed only under any other parent type.
				if (GenericOpcType?.TypeClass == GenericDataTypeClass.Structure && parentVariableTypeId == VariableTypeIds.BaseDataVariableType)
				{
					list.AddRange(GetFieldBindings(GenericOpcType));
				}
				else if (typeof(IEncodeable).IsAssignableFrom(type) && parentVariableTypeId != VariableTypeIds.BaseDataVariableType)
				{
					list.AddRange(GetPropertyBindings(type));
				}
			}
			// AddEngineeringUnits throws when SourceDataType is null, even after element bindings
			// were collected.
			return AddEngineeringUnits(type, parentVariableTypeId, list).ToArray();
		}

		public override DataSourceValue GetValueFromSource(DataSourceValue sourceValue)
		{
			// If the inner info cannot convert values, the source value is passed through
			// unchanged.
			if (!(InnerVariableInfo is IVariableAccess variableAccess))
			{
				return sourceValue;
			}
			DataSourceValue innerSourceValue = variableAccess.GetValueFromSource(sourceValue);
			// The inner conversion runs first and this binding's ConvertFromSource second; the
			// result keeps the caller state and names the inner access object as its variable
			// info.
			return new DataSourceValue(variableAccess, ConvertFromSource(innerSourceValue).DataValue, sourceValue.CallerState);
		}

		public override DataValue GetValueFromSource(DataValue sourceValue)
		{
			if (!(InnerVariableInfo is IVariableAccess variableAccess))
			{
				return sourceValue;
			}
			DataValue innerValue = variableAccess.GetValueFromSource(sourceValue);
			// ConvertFromSource takes a DataSourceValue, so the raw value is wrapped with no
			// caller state.
			DataSourceValue innerSourceValue = new DataSourceValue(InnerVariableInfo, innerValue, null);
			return ConvertFromSource(innerSourceValue).DataValue;
		}

		public VariableBinding MaskAccessLevel(AccessLevels accessLevels)
		{
			MaskedAccessLevels |= accessLevels;
			return this;
		}

		public override StatusCode ModifyMonitoring(MonitoredItemHandle itemHandle, MonitoredItemModifyRequest settings)
		{
			if (itemHandle == null)
			{
				throw new ArgumentNullException("itemHandle");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			// Only the sampling interval is changed; the request's interval is in milliseconds.
			if (!MonitoredItems.TryGetValue(itemHandle.MonitoredItemId, out var value))
			{
				return StatusCodes.BadMonitoredItemIdInvalid;
			}
			value.SamplingInterval = TimeSpan.FromMilliseconds(settings.RequestedParameters.SamplingInterval);
			return StatusCodes.Good;
		}

		public override Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge)
		{
			try
			{
				// The effective age is the larger of the requested age and the minimum sampling
				// interval; for example, a max age of zero with a 500 ms minimum reads with 500
				// ms.
				TimeSpan timeSpan = ((maxAge > MinimumSamplingInterval) ? maxAge : MinimumSamplingInterval);
				if (Capabilities.HasFlag(SourceProfile.SourceCapabilities.Read))
				{
					return base.ReadAsync(callerState, timeSpan);
				}
				if (Capabilities.HasFlag(SourceProfile.SourceCapabilities.DataChangeNotify))
				{
					// A source that only notifies cannot be polled, so the read waits for the next
					// change; if none arrives within the effective age, the token cancels and the
					// task ends cancelled.
					CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(timeSpan);
					Task<DataSourceValue> readTask = WatchChanges().Take(1).Select(value => new DataSourceValue(value.VariableInfo, value.DataValue, callerState) { RawValue = value.RawValue }).ToTask(cancellationTokenSource.Token);
					// The token source is disposed once the task finishes, whether it completed,
					// faulted or was cancelled.
					readTask.ContinueWith(_ => cancellationTokenSource.Dispose(), TaskScheduler.Default);
					return readTask;
				}
				return Task.FromResult(new DataSourceValue(this, new DataValue(StatusCodes.BadNotReadable), callerState));
			}
			catch (Exception ex)
			{
				// Exceptions thrown before a task exists are reported as a bad status value
				// instead of being thrown.
				return Task.FromResult(new DataSourceValue(this, new DataValue(new StatusCode(ex)), callerState));
			}
		}

		public DataValue ReadValue(TimeSpan maxAge)
		{
			try
			{
				// Blocks the calling thread until the read completes, and a missing result becomes
				// BadNotReadable.
				DataSourceValue result = ReadAsync(null, maxAge).Result;
				return result?.DataValue ?? new DataValue(StatusCodes.BadNotReadable);
			}
			catch (AggregateException ex)
			{
				// A single inner exception is rethrown by itself, so a notify-only read that times
				// out reaches the caller as a task cancellation exception.
				if (ex.InnerExceptions.Count == 1)
				{
					throw ex.InnerExceptions[0];
				}
				throw;
			}
		}

		public VariableBinding SetBrowseName(string newName)
		{
			if (string.IsNullOrWhiteSpace(newName))
			{
				throw new ArgumentException("Value cannot be null or whitespace.", "newName");
			}
			// The namespace is left null, and the AbsoluteName setter ignores a name equal to the
			// inner one.
			AbsoluteName = new AbsoluteName(newName, null);
			return this;
		}

		public VariableBinding SetBrowseName(AbsoluteName newName)
		{
			if (newName == null)
			{
				throw new ArgumentNullException("newName");
			}
			if (string.IsNullOrWhiteSpace(newName.Name))
			{
				throw new ArgumentException("Value cannot be null or whitespace.", "newName");
			}
			AbsoluteName = newName;
			return this;
		}

		public VariableBinding SetDescription(string newDescription)
		{
			if (string.IsNullOrWhiteSpace(newDescription))
			{
				throw new ArgumentException("Value cannot be null or whitespace.", "newDescription");
			}
			Description = newDescription;
			return this;
		}

		public VariableBinding SetDoNotExposeItsElements()
		{
			ExposesItsElements = false;
			return this;
		}

		public VariableBinding SetMinSamplingInterval(TimeSpan interval)
		{
			// Throws ArgumentException through the property setter when the interval is shorter
			// than the inner minimum.
			MinimumSamplingInterval = interval;
			return this;
		}

		public override StatusCode SetMonitoringMode(MonitoredItemHandle itemHandle, MonitoringMode monitoringMode)
		{
			if (itemHandle == null)
			{
				throw new ArgumentNullException("itemHandle");
			}
			if (!MonitoredItems.TryGetValue(itemHandle.MonitoredItemId, out var value))
			{
				return StatusCodes.BadMonitoredItemIdInvalid;
			}
			// A Disabled item stays registered but is skipped when values are dispatched.
			value.MonitoringMode = monitoringMode;
			return StatusCodes.Good;
		}

		public VariableBinding SetUpdateType(UpdateType updateType)
		{
			UpdateType = updateType;
			return this;
		}

		public override StatusCode StartMonitoring(MonitoredItemHandle itemHandle, MonitoredItemCreateRequest settings, DataChangeEventHandler callback)
		{
			if (itemHandle == null)
			{
				throw new ArgumentNullException("itemHandle");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (callback == null)
			{
				throw new ArgumentNullException("callback");
			}
			if (!Capabilities.HasFlag(SourceProfile.SourceCapabilities.DataChangeNotify))
			{
				// Without change notification there is no stream to subscribe to, so monitoring is
				// refused.
				return StatusCodes.BadRequestNotAllowed;
			}
			MonitoredItemBindingWrapper monitoredItem = new MonitoredItemBindingWrapper(itemHandle, settings.ItemToMonitor, callback, settings.MonitoringMode, TimeSpan.FromMilliseconds(settings.RequestedParameters.SamplingInterval));
			if (!MonitoredItems.TryAdd(itemHandle.MonitoredItemId, monitoredItem))
			{
				// A duplicate id is rejected and the item already registered under it is kept.
				return StatusCodes.BadMonitoredItemIdInvalid;
			}
			// Only the first item creates the shared subscription; later items are added to the
			// dictionary that its handler reads on every value.
			if (watchSubscription == null)
			{
				watchSubscription = WatchChanges().Subscribe(delegate(DataSourceValue value)
				{
					// Each enabled item receives every value from WatchChanges; the per-item
					// sampling interval is not read here.
					foreach (MonitoredItemBindingWrapper item in MonitoredItems.Values.Where((MonitoredItemBindingWrapper wrapper) => wrapper.MonitoringMode != MonitoringMode.Disabled))
					{
						item.Callback(null, item.ItemHandle, value.DataValue, true);
					}
				});
			}
			return StatusCodes.Good;
		}

		public override StatusCode StopMonitoring(MonitoredItemHandle itemHandle)
		{
			if (itemHandle == null)
			{
				throw new ArgumentNullException("itemHandle");
			}
			if (!MonitoredItems.TryRemove(itemHandle.MonitoredItemId, out var _))
			{
				return StatusCodes.BadMonitoredItemIdInvalid;
			}
			// The shared subscription ends when the last item is removed and is recreated by the
			// next StartMonitoring.
			if (MonitoredItems.Count == 0)
			{
				watchSubscription?.Dispose();
				watchSubscription = null;
			}
			return StatusCodes.Good;
		}

		public override IObservable<DataSourceValue> WatchChanges()
		{
			// Both the notify path of ReadAsync and the monitoring subscription use this stream,
			// so both are shaped by MinimumSamplingInterval.
			return base.WatchChanges().SampleFirst(MinimumSamplingInterval, DefaultScheduler.Instance);
		}

		public override async Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange, string elementName = null)
		{
			if (value == null)
			{
				// A null value throws, while a missing Write capability or a failure in the inner
				// write is returned as a status code.
				throw new ArgumentNullException("value");
			}
			if (!Capabilities.HasFlag(SourceProfile.SourceCapabilities.Write))
			{
				return StatusCodes.BadNotWritable;
			}
			try
			{
				// Without an explicit element name, the write addresses the source by
				// OriginalName.
				return await base.WriteAsync(value, numericRange, elementName ?? OriginalName);
			}
			catch (Exception ex)
			{
				return new StatusCode(ex);
			}
		}

		/// <summary>
		/// Splits at the first dot only; for example, "a.b.c" returns "a" with restPath "b.c", and
		/// "a" returns "a" with an empty restPath.
		/// </summary>
		protected static string SplitElementPath(string elementPath, out string restPath)
		{
			restPath = string.Empty;
			int index = elementPath.IndexOf('.');
			if (index > -1)
			{
				restPath = elementPath.Substring(index + 1);
				return elementPath.Substring(0, index);
			}
			return elementPath;
		}

		/// <summary>
		/// Removes everything from the first bracket on; for example, "Values[3]" becomes "Values".
		/// </summary>
		protected static string StripDimensions(string varName)
		{
			int index = varName.IndexOf('[');
			if (index > -1)
			{
				varName = varName.Substring(0, index);
			}
			return varName;
		}

		/// <summary>
		/// Chooses at most one unit property from the pair of data type and variable type, adds it
		/// to the given list only if EngineeringUnits contains that key, and returns the same list.
		/// </summary>
		protected List<VariableBinding> AddEngineeringUnits(Type dataType, ExpandedNodeId variableTypeId, List<VariableBinding> list)
		{
			if (dataType == null)
			{
				throw new ArgumentNullException("dataType");
			}
			if (variableTypeId == null)
			{
				throw new ArgumentNullException("variableTypeId");
			}
			if (list == null)
			{
				throw new ArgumentNullException("list");
			}
			if (dataType == typeof(ThreeDVector) && variableTypeId == VariableTypeIds.ThreeDVectorType)
			{
				list.AddRange(AddOptUnit("VectorUnit"));
			}
			else if (dataType == typeof(ThreeDCartesianCoordinates) && variableTypeId == VariableTypeIds.ThreeDCartesianCoordinatesType)
			{
				list.AddRange(AddOptUnit("LengthUnit"));
			}
			else if (dataType == typeof(ThreeDOrientation) && variableTypeId == VariableTypeIds.ThreeDOrientationType)
			{
				list.AddRange(AddOptUnit("AngleUnit"));
			}
			else if (TypeUtils.IsNumericType(TypeInfo.Construct(dataType).BuiltInType) && (variableTypeId == VariableTypeIds.BaseAnalogType || variableTypeId == VariableTypeIds.AnalogUnitType || variableTypeId == VariableTypeIds.AnalogItemType || variableTypeId == VariableTypeIds.AnalogUnitRangeType))
			{
				list.AddRange(AddOptUnit("EngineeringUnits"));
			}
			return list;
		}

		/// <summary>
		/// The three factory methods are virtual so that subclasses can supply their own element
		/// binding types.
		/// </summary>
		protected virtual ArrayElementBinding CreateArrayElementBinding(uint[] index)
		{
			return new ArrayElementBinding(this, index, "");
		}

		protected virtual FieldElementBinding CreateFieldElementBinding(GenericStructureDataTypeField field)
		{
			return new FieldElementBinding(this, field, null, -1);
		}

		protected virtual PropertyElementBinding CreatePropertyElementBinding(PropertyInfo propertyInfo)
		{
			return new PropertyElementBinding(this, propertyInfo);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the disposing path releases the subscription; registered monitored items are
			// left in the dictionary.
			if (!disposing)
			{
				return;
			}
			watchSubscription?.Dispose();
			watchSubscription = null;
		}

		protected IEnumerable<VariableBinding> GetFieldBindings(GenericDataType genericData)
		{
			// Exposure is checked before the argument, so a binding that hides its elements
			// returns empty even for a null type.
			if (!ExposesItsElements)
			{
				return Array.Empty<VariableBinding>();
			}
			if (genericData == null)
			{
				throw new ArgumentNullException("genericData");
			}
			if (genericData is GenericStructureDataType genericStructureDataType)
			{
				// Creates one binding per structure field and drops any null result a subclass
				// factory returns.
				return ((IEnumerable<KeyValuePair<string, GenericStructureDataTypeField>>)genericStructureDataType)
					.Select((KeyValuePair<string, GenericStructureDataTypeField> pair) => CreateFieldElementBinding(pair.Value))
					.Where((FieldElementBinding binding) => binding != null);
			}
			if (genericData is GenericSimpleDataType genericSimpleDataType && genericSimpleDataType.BuiltInType == BuiltInType.ExtensionObject)
			{
				// An ExtensionObject type is mapped to its system type through the global
				// encodeable factory and exposed by its properties.
				Type systemType = EncodeableFactory.GlobalFactory.GetSystemType(genericSimpleDataType.DataTypeId);
				return GetPropertyBindings(systemType);
			}
			return Array.Empty<FieldElementBinding>();
		}

		protected IEnumerable<VariableBinding> GetPropertyBindings(Type encodeableType)
		{
			if (!ExposesItsElements)
			{
				return Array.Empty<VariableBinding>();
			}
			if (encodeableType == null)
			{
				throw new ArgumentNullException("encodeableType");
			}
			if (!typeof(IEncodeable).IsAssignableFrom(encodeableType))
			{
				throw new ArgumentException("The type must be an IEncodeable", "encodeableType");
			}
			// Only public instance properties marked with DataMemberAttribute become children, and
			// the list is built at once.
			return (from propertyInfo in encodeableType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
				select new
				{
					propertyInfo = propertyInfo,
					attribute = propertyInfo.GetCustomAttributes<DataMemberAttribute>().FirstOrDefault()
				} into c
				where c.attribute != null
				select c).Select((c) => CreatePropertyElementBinding(c.propertyInfo)).ToList();
		}

		/// <summary>
		/// Yields zero or one unit binding, depending on whether the key exists in
		/// EngineeringUnits.
		/// </summary>
		private IEnumerable<VariableBinding> AddOptUnit(string unit)
		{
			if (!EngineeringUnits.ContainsKey(unit))
			{
				return Array.Empty<VariableBinding>();
			}
			EuInformationBinding item = new EuInformationBinding(this, unit, EngineeringUnits[unit], new DateTimeClock());
			return new List<VariableBinding>
			{
				item
			};
		}

		private VariableBinding CreateFieldBinding(GenericDataType parentType, string elementName)
		{
			if (parentType == null)
			{
				throw new ArgumentNullException("parentType");
			}
			if (elementName == null)
			{
				throw new ArgumentNullException("elementName");
			}
			if (parentType is GenericStructureDataType genericStructureDataType)
			{
				// The field match ignores case and any bracket suffix; for example, "values[2]"
				// matches the field "Values", and the index itself is not applied here.
				string baseName = StripDimensions(elementName);
				string fieldName = ((IEnumerable<string>)genericStructureDataType.Fields).FirstOrDefault((string s) => s.Equals(baseName, StringComparison.OrdinalIgnoreCase));
				if (fieldName != null)
				{
					return CreateFieldElementBinding(genericStructureDataType[fieldName]);
				}
				return null;
			}
			if (parentType is GenericSimpleDataType genericSimpleDataType && genericSimpleDataType.BuiltInType == BuiltInType.ExtensionObject)
			{
				Type systemType = EncodeableFactory.GlobalFactory.GetSystemType(genericSimpleDataType.DataTypeId);
				return CreatePropertyBinding(systemType, elementName);
			}
			return null;
		}

		private VariableBinding CreatePropertyBinding(Type encodeableType, string elementName)
		{
			if (encodeableType == null)
			{
				throw new ArgumentNullException("encodeableType");
			}
			if (!typeof(IEncodeable).IsAssignableFrom(encodeableType))
			{
				throw new ArgumentException("The type must be an IEncodeable", "encodeableType");
			}
			// The lookup ignores case and does not require DataMemberAttribute, unlike
			// GetPropertyBindings, so a path can reach a property that is not listed as a child.
			PropertyInfo property = encodeableType.GetProperty(elementName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
			if (!(property == null))
			{
				return CreatePropertyElementBinding(property);
			}
			return null;
		}

		/// <summary>
		/// Calls to this method are compiled only in DEBUG builds; it logs mismatches and never
		/// throws or changes the value.
		/// </summary>
		[Conditional("DEBUG")]
		protected void CheckValueType(DataSourceValue sourceValue)
		{
			// Bad or null values carry nothing to compare, so they are skipped.
			if (sourceValue.DataValue.StatusCode.IsBad() || sourceValue.DataValue.WrappedValue.IsNull)
			{
				return;
			}
			if (IsArray != sourceValue.DataValue.WrappedValue.IsArray)
			{
				TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow(IsArray ? ("The scalar data for " + sourceValue.VariableInfo.OriginalName + " can not be converted to an array of " + SourceDataType.FullName + "!") : ("The array data for " + sourceValue.VariableInfo.OriginalName + " can not be converted to a scalar " + SourceDataType.FullName + "!"));
				return;
			}
			if (!IsArray)
			{
				return;
			}
			if (Dimensions.Length != sourceValue.DataValue.WrappedValue.Dimensions.Length)
			{
				TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"The array data {sourceValue.VariableInfo.OriginalName} rank: {sourceValue.DataValue.WrappedValue.ValueRank} can not be converted to {SourceDataType} rank: {SourceDataType.GetArrayRank()}!" + " The array rank is different!");
			}
			else if (Dimensions.All((uint d) => d != 0) && !Dimensions.Select((uint u) => (int)u).SequenceEqual(sourceValue.DataValue.WrappedValue.Dimensions))
			{
				TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"The array data {sourceValue.VariableInfo.OriginalName} can not be converted to {SourceDataType}!" + " The array dimensions are different!");
			}
		}

		[Conditional("DEBUG")]
		protected static void CheckArrayValueType(DataSourceValue sourceValue, Type sourceDataType, GenericDataType genericDataType)
		{
			Variant wrappedValue = sourceValue.DataValue.WrappedValue;
			if (wrappedValue.IsNull)
			{
				return;
			}
			if (sourceDataType.IsArray)
			{
				_ = sourceDataType.GetElementType();
			}
			_ = Variant.Null;
			if (!wrappedValue.IsMatrix)
			{
				if (wrappedValue.Value is ExtensionObject[] array)
				{
					_ = (Variant)array.FirstOrDefault((ExtensionObject o) => o != null);
				}
				else
				{
					wrappedValue.ToVariantArray().FirstOrDefault((Variant variant) => !variant.IsNull);
				}
			}
			else if (!(wrappedValue.Value is Matrix matrix))
			{
				if (wrappedValue.DataType == BuiltInType.ExtensionObject)
				{
					wrappedValue.ToVariantArray().FirstOrDefault((Variant variant) => !variant.IsNull);
				}
				else
				{
					wrappedValue.ToVariantArray().FirstOrDefault((Variant variant) => !variant.IsNull);
				}
			}
			else
			{
				foreach (object element in matrix.Elements)
				{
					if (element != null)
					{
						_ = new Variant(element, TypeInfo.Construct(element));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Called only in DEBUG builds; it compares a scalar's runtime type with the declared
		/// source type and logs mismatches.
		/// </summary>
		[Conditional("DEBUG")]
		private static void CheckScalarValueType(Variant dataValue, Type sourceDataType, GenericDataType genericDataType)
		{
			object value = dataValue.Value;
			if (value == null)
			{
				return;
			}
			if (value is ExtensionObject extensionObject)
			{
				if (extensionObject.Body is ComplexObject complexObject)
				{
					// A ComplexObject body matches only when the declared type is ComplexObject
					// and its type id equals the generic type's id.
					if (sourceDataType != typeof(ComplexObject) || complexObject.TypeId != genericDataType?.DataTypeId)
					{
						TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"The data {dataValue.Value} of type {extensionObject.Body.GetType()} value can not be converted to {sourceDataType}!");
					}
					return;
				}
				if (extensionObject.Body.GetType() != sourceDataType)
				{
					TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"The data {dataValue} of type {extensionObject.Body.GetType()} value can not be converted to {sourceDataType}!");
				}
				return;
			}
			if (value is int)
			{
				// An int is accepted for value-type or enumeration generic types; in every other
				// case it falls through to the exact type check below.
				if (genericDataType != null && genericDataType.TypeClass == GenericDataTypeClass.ValueType)
				{
					return;
				}
				if (genericDataType is GenericSimpleDataType genericSimpleDataType && genericSimpleDataType.BuiltInType == BuiltInType.Enumeration)
				{
					return;
				}
			}
			else if (value is byte[] && sourceDataType == typeof(BitArray))
			{
				return;
			}
			// The check requires the exact runtime type, so a subclass of the declared type is
			// also logged.
			if (value.GetType() != sourceDataType)
			{
				TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"The data {dataValue} of type {value.GetType()} value can not be converted to {sourceDataType}!");
			}
		}
	}
}
