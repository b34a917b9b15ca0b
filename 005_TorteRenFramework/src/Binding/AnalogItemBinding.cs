/*
 * Wraps an analog value's variable binding and attaches up to three child bindings: engineering
 * units, engineering-unit range and instrument range. GetElementBindings hands these children out.
 * Values pass through unchanged in both directions. One constructor builds the children from plain
 * unit and range values, and the other takes ready-made child bindings.
 */
using System;
using System.Linq;
using TorteRen.Core.Time;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;
using DataValue = NormeTra.UaBase.DataValue;
using Range = NormeTra.UaBase.Range;

namespace TorteRen.Framework.Binding
{
	public class AnalogItemBinding : VariableBinding
	{
		/// <summary>
		/// Set by both constructors, so it is never null once the object exists.
		/// </summary>
		private readonly VariableBinding engineeringUnits;
		
		/// <summary>
		/// Stays null when the first constructor got a range whose Low and High are both zero, and
		/// GetElementBindings then leaves it out.
		/// </summary>
		private readonly VariableBinding euRange;
		
		private readonly VariableBinding instrumentRange;

		/// <summary>
		///     Initializes a new instance of the <see cref="AnalogItemBinding" /> class.
		/// </summary>
		/// <param name="analogValue">The analog value.</param>
		/// <param name="euInformation">The information.</param>
		/// <param name="euRange">The range.</param>
		/// <param name="instrumentRange">The instrument range.</param>
		/// <exception cref="System.ArgumentNullException">
		///     euInformation
		///     or
		///     euRange
		///     or
		///     instrumentRange
		/// </exception>
		public AnalogItemBinding(VariableBinding analogValue, EUInformation euInformation, Range euRange,
			Range instrumentRange) : base(analogValue)
		{
			if (euInformation == null)
				throw new ArgumentNullException(nameof(euInformation));

			if (euRange == null)
				throw new ArgumentNullException(nameof(euRange));

			if (instrumentRange == null)
				throw new ArgumentNullException(nameof(instrumentRange));

			AbsoluteName = analogValue.AbsoluteName;

			// One clock instance is shared by every child binding built in this constructor.
			IClock clock = new DateTimeClock();

			this.engineeringUnits = new EuInformationBinding(this, "EngineeringUnits", euInformation, clock);

			// A range counts as unset only when both ends are zero: Low 0 and High 100 still
			// builds a binding, while Low 0 and High 0 skips it.
			if (euRange.Low != 0 || euRange.High != 0) {
				this.euRange = BindingBuilder.GetBinding(euRange, "EURange", clock);
			}

			if (instrumentRange.Low != 0 || instrumentRange.High != 0) {
				this.instrumentRange = BindingBuilder.GetBinding(instrumentRange, "InstrumentRange", clock);
			}

			MinimumSamplingInterval = analogValue.MinimumSamplingInterval;
		}

		/// <summary>
		/// Takes prebuilt children and rejects any null, so all three fields are set; this
		/// constructor assigns only those three fields.
		/// </summary>
		public AnalogItemBinding(VariableBinding analogValue, VariableBinding engineeringUnits, VariableBinding euRange,
			VariableBinding instrumentRange) : base(analogValue)
		{
			this.engineeringUnits = engineeringUnits ?? throw new ArgumentNullException(nameof(engineeringUnits));

			this.euRange = euRange ?? throw new ArgumentNullException(nameof(euRange));

			this.instrumentRange = instrumentRange ?? throw new ArgumentNullException(nameof(instrumentRange));
		}

		/// <summary>
		/// Identity conversion: values from the source reach the node unchanged, and
		/// ConvertToSource does the same on the way back.
		/// </summary>
		public override DataSourceValue ConvertFromSource(DataSourceValue sourceValue)
		{
			return sourceValue;
		}

		public override DataValue ConvertToSource(DataValue value)
		{
			return value;
		}

		public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
		{
			if (parentVariableTypeId == null)
				throw new ArgumentNullException(nameof(parentVariableTypeId));

			// When elements are not exposed, no children are returned even though they exist.
			if (!ExposesItsElements)
				return Array.Empty<VariableBinding>();

			// The order is units, EU range, instrument range, and nulls from skipped ranges are
			// dropped, so the array holds one to three bindings.
			var result = new[]
			{
				this.engineeringUnits,
				this.euRange,
				this.instrumentRange
			}.Where(e => e != null).ToArray();

			return result;
		}
	}
}
