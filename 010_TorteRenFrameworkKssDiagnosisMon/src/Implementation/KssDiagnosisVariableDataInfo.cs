/*
 * Describes one diagnosis data point as a read-only variable with a null-object writer, deriving
 * its source type, scale factor and engineering unit from the point's description when
 * constructed. KssDiagnosisReader reads DataPointDescription, ScaleFactor and SourceDataType from
 * it to request and convert values, so the type picked here and the scaling done there must agree.
 * A unit, when present, is stored under the key "EngineeringUnits", which both GetVariableType and
 * CreateBinding look up.
 */
using System;
using TorteRen.Core.Time;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Components.Windows.KSS;
using NormeTra.UaBase;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using JetBrains.Annotations;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;
using ValueType = TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Implementation
{
	internal class KssDiagnosisVariableDataInfo : VariableDataInfo<KssDiagnosisVariableSourceProfile>
	{
		/// <summary>
		/// Gets the data point description.
		/// </summary>
		/// <value>
		/// The data point description.
		/// </value>
		[NotNull]
		public DataPointDescription DataPointDescription { get; }


		/// <summary>
		/// Stays 1.0 for time strings; otherwise it is set from the scale returned by the unit
		/// conversion, and a value within 1e-15 of 1 means no scaling.
		/// </summary>
		public double ScaleFactor { get; } = 1.0;

		/// <summary>
		/// Initializes a new instance of the <see cref="KssDiagnosisVariableDataInfo"/> class.
		/// Normally the <see cref="TorteRen.Framework.DataSource.DataAddress"/> is be created from <paramref name="dataPointDescription"/>.
		/// </summary>
		/// <param name="address">The data address.</param>
		/// <param name="dataPointDescription">The diagnosis data point description.</param>
		/// <param name="reader">The reader.</param>
		public KssDiagnosisVariableDataInfo([NotNull] DataAddress address,
		                                    [NotNull] DataPointDescription dataPointDescription,
		                                    [NotNull] IVariableReader reader)
			: base(address: address,
			       variableSourceProfile: KssDiagnosisVariableSourceProfile.Instance,
			       reader: (IVariableReader<KssDiagnosisVariableSourceProfile>) reader,
			       writer: NullObjects.NullVariableWriter<KssDiagnosisVariableSourceProfile>.Instance,
			       accessLevels: DataInfo.AccessLevels.CurrentRead,
			       initialValue: Variant.Null)
		{
			DataPointDescription = dataPointDescription ?? throw new ArgumentNullException(nameof(dataPointDescription));

			Description = dataPointDescription.Description;
			InternalMinimumSamplingInterval = dataPointDescription.MinimumSamplingInterval;
			DisplayName = dataPointDescription.DisplayName;

			// Time quantities delivered as strings are exposed as DateTime with no unit and no
			// scaling, so the reader parses them instead of scaling.
			if (dataPointDescription.Quantity == PhysicalQuantity.Time && dataPointDescription.Type == ValueType.String)
			{
				SourceDataType = typeof(DateTime);
			} else
			{
				// GetUnits returns the unit for the quantity and hands back through newScale the
				// factor the reader applies; the description's own ScaleFactor only reaches the
				// reader by passing through this call.
				EUInformation unit = UnitConversation.GetUnits(dataPointDescription.Quantity, dataPointDescription.ScaleFactor, out double newScale);
				ScaleFactor = newScale;
				// The type is chosen from the returned scale rather than the description's, so it
				// matches what ToVariant produces.
				SourceDataType = GetSystemType(dataPointDescription.Type, newScale);

				if (unit != null)
				{
					EngineeringUnits.Add("EngineeringUnits", unit);
				}
			}
		}

		public override ExpandedNodeId GetVariableType(Type sourceType)
		{
			// Variables with a stored unit report AnalogUnitType; those without fall back to the
			// base choice for the source type.
			if (EngineeringUnits.Count == 0)
			{
				return base.GetVariableType(sourceType);
			}
			else
			{
				return VariableTypeIds.AnalogUnitType;
			}
		}

		private static Type GetSystemType(ValueType valueType, double factor)
		{
			// Scaled integer and short types become double because ToVariant multiplies them by a
			// double; Float stays float since ToVariant casts the product back, and Bool, Char,
			// UChar and string-like types ignore the factor. For example Int with scale 0.1 gives
			// double, while Int with scale 1 gives int.
			var scaleFactor = Math.Abs(factor - 1.0) > 1.0E-15;
			switch (valueType)
			{
				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Int:
					return scaleFactor ? typeof(double) : typeof(int);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.UInt:
					return scaleFactor ? typeof(double) : typeof(uint);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Int64:
					return scaleFactor ? typeof(double) : typeof(long);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.UInt64:
					return scaleFactor ? typeof(double) : typeof(ulong);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Bool:
					return typeof(bool);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Char:
					return typeof(string);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.UChar:
					return typeof(byte);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Short:
					return scaleFactor ? typeof(double) : typeof(short);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.UShort:
					return scaleFactor ? typeof(double) : typeof(ushort);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Float:
					return typeof(float);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Double:
					return typeof(double);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.String:
					return typeof(string);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.StdString:
					return typeof(string);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Enum:
					return typeof(string);

				case global::TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType.Bitfield:
					return typeof(string);

				// Unlisted value types are exposed as string.
				default:
					return typeof(string);
			}
		}

		public IDataInfo CreateBinding(bool isUnit)
		{
			VariableBinding variableBinding = new VariableBinding(this);
			// The unit binding is built only when asked for and a unit was stored; otherwise the
			// plain variable binding is returned, and both wrap this instance.
			if (isUnit && EngineeringUnits.ContainsKey("EngineeringUnits"))
			{
				return new EuInformationBinding(variableBinding, "EngineeringUnits", EngineeringUnits["EngineeringUnits"], new DateTimeClock());
			}
			return variableBinding;
		}
	}
}
