/*
 * Exposes a call-stack collection property as a fixed array of ten addressable elements named SI01
 * to SI10. CallStackArrayBinding checks the bound property type and hands out
 * CallStackElementBinding instances in three ways: all at once, by zero-based array index, or by
 * element name taken from a path. Each element binding derives its name and address from the array
 * binding. On read, it picks its own slot out of the array value delivered for the whole
 * collection.
 */
using System;
using System.Linq;
using System.Reflection;

using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;

using Landalia.UaLandaliaRobotics;

using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings
{
	internal class CallStackArrayBinding : PropertyElementBinding
	{
		public CallStackArrayBinding(IVariableInfo variableInfo, PropertyInfo propertyInfo) : base(variableInfo, propertyInfo)
		{
			// Rejecting any other property type here lets the rest of the class assume a ten-slot
			// CallStackCollection.
			if(propertyInfo.PropertyType != typeof(CallStackCollection))
			{
				throw new ArgumentException("Only CallStackCollection is allowed for the binding!", nameof(propertyInfo));
			}

			this.OriginalName = variableInfo.OriginalName ?? "";
			// The size is fixed at ten, matching the ten names SI01 to SI10 produced by the
			// lookups below.
			this.Dimensions = new uint[]{10};
		}

		public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
		{
			// Only a CallStackCollection source yields element bindings; any other source exposes
			// no children.
			if(this.SourceDataType != typeof(CallStackCollection))
			{
				return Array.Empty<VariableBinding>();
			}

			var result = new VariableBinding[10];
			for(var index = 0; index < 10; index++)
			{
				// Names are one-based and zero-padded, so index 0 becomes "SI01" and index 9
				// becomes "SI10".
				result[index] = new CallStackElementBinding(this, index, $"SI{index+1:00}");
			}

			return result;
		}

		/// <inheritdoc />
		public override VariableBinding GetElementBinding(string elementPath, uint[] arrayIndex)
		{
			// A single index without a path selects the element directly, counting from zero;
			// arrayIndex {2} gives element 2 named "SI03".
			if(string.IsNullOrEmpty(elementPath) && arrayIndex.Length == 1)
			{
				var id = (int) arrayIndex[0];
				return new CallStackElementBinding(this, id, $"SI{id+1:00}");
			}

			if(string.IsNullOrEmpty(elementPath))
			{
				return base.GetElementBinding(elementPath, arrayIndex);
			}
			// The first path segment names the element, and whatever follows is resolved against
			// that element afterwards.
			var nameFromPath = SplitElementPath(elementPath, out var remainingPath);

			// Matching ignores case, so "si04" selects index 3, but the element keeps the spelling
			// given in the path; any other name falls back to the base lookup.
			var binding = nameFromPath.ToUpperInvariant() switch
			{
				"SI01" => new CallStackElementBinding(this, 0, nameFromPath),
				"SI02" => new CallStackElementBinding(this, 1, nameFromPath),
				"SI03" => new CallStackElementBinding(this, 2, nameFromPath),
				"SI04" => new CallStackElementBinding(this, 3, nameFromPath),
				"SI05" => new CallStackElementBinding(this, 4, nameFromPath),
				"SI06" => new CallStackElementBinding(this, 5, nameFromPath),
				"SI07" => new CallStackElementBinding(this, 6, nameFromPath),
				"SI08" => new CallStackElementBinding(this, 7, nameFromPath),
				"SI09" => new CallStackElementBinding(this, 8, nameFromPath),
				"SI10" => new CallStackElementBinding(this, 9, nameFromPath),
				_ => base.GetElementBinding(nameFromPath, arrayIndex),
			};

			// For a path like "SI02.X" the element for index 1 resolves "X"; when the base lookup
			// found nothing the binding is null and so is the result.
			return !String.IsNullOrEmpty(remainingPath) ? binding?.GetElementBinding(remainingPath) : binding;
		}
	}

	internal class CallStackElementBinding : VariableBinding
	{
		public CallStackElementBinding(CallStackArrayBinding callStackArrayBinding, int index,string name) : base(callStackArrayBinding)
		{
			this.Index = index;
			this.AbsoluteName = new AbsoluteName(name, null);
			this.SourceDataType = typeof(CallStack);
			this.Dimensions = Array.Empty<uint>();
			// The original name and the address fragment both append ".SIxx" to the parent's,
			// giving each element its own address beneath the collection.
			this.OriginalName = callStackArrayBinding.OriginalName+"."+name;
			this.Address = this.Profile.CreateAddress(callStackArrayBinding.Address.AbsolutePath, callStackArrayBinding.Address.Fragment + "."+name, "");
		}

		private int Index { get; }

		public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
		{
			return GetPropertyBindings(typeof(CallStack)).ToArray();
		}


		protected override PropertyElementBinding CreatePropertyElementBinding(PropertyInfo propertyInfo)
		{
			return new KrlPropertyElementBinding(this, propertyInfo);
		}

		/// <inheritdoc />
		public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
		{
			DataValue dv;
			var variant = dataSourceValue.DataValue.WrappedValue;
			// Only a one-dimensional array is accepted; a scalar or a multi-dimensional value
			// reports BadIndexRangeInvalid.
			if(!variant.IsArray || variant.Dimensions.Length > 1)
			{
				dv = new DataValue(StatusCodes.BadIndexRangeInvalid);
			}
			else
			{
				var innerResult = variant.ToVariantArray();
				// If the array is too short for this element, e.g. three entries read for Index 5,
				// the result is BadWaitingForInitialData; otherwise the element keeps the source
				// timestamp of the whole array.
				dv = innerResult.Length <= this.Index ? new DataValue(StatusCodes.BadWaitingForInitialData) : new DataValue(innerResult[this.Index], dataSourceValue.DataValue.SourceTimestamp);
			}

			return new DataSourceValue(this, dv, dataSourceValue.CallerState);
		}
	}
}
