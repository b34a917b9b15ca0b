/*
 * Serves read requests for diagnosis variables by looking up each variable's data point
 * description, reading current values from a shared KssDiagnosisDataRepository and converting them
 * into typed, timestamped DataSourceValue results. Both ReadAsync overloads run on the thread pool
 * and bracket repository access with AddReference and ReleaseReference. The release sits in a
 * finally block, so a failed read still drops its reference. Each value is converted by ToVariant,
 * which scales numbers or maps enum, bitfield, char and date strings, guided by the SourceDataType
 * fixed when the variable info was built. Failures come back as status codes on the results rather
 * than as thrown exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Components.Windows.KSS;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;
using NormeTra.UaBase;
using JetBrains.Annotations;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;
using DataValue = NormeTra.UaBase.DataValue;
using ValueType = TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring.ValueType;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Implementation
{
	// ReSharper disable once ClassNeverInstantiated.Global
	[UsedImplicitly]
	public class KssDiagnosisReader : IVariableReader<KssDiagnosisVariableSourceProfile>
	{
		private readonly IClock clock;
		private readonly KssDiagnosisDataRepository diagnosisVariableDataRepository;
		/// <summary>
		/// Formats are tried in order with the invariant culture when a string value stands for a
		/// time; a match is read as local time and converted to UTC.
		/// </summary>
		private static readonly string[] DateTimeFormats =
		{
			"M/d/yyyy h:mm:ss tt",
			"M/d/yyyy h:mm tt",
			"MM/dd/yyyy hh:mm:ss",
			"M/d/yyyy h:mm:ss",
			"M/d/yyyy H:mm:ss",
			"M/d/yyyy hh:mm tt",
			"M/d/yyyy hh tt",
			"M/d/yyyy h:mm",
			"M/d/yyyy H:mm",
			"MM/dd/yyyy hh:mm",
			"M/dd/yyyy hh:mm",
			"MM/d/yyyy HH:mm:ss.ffffff",
			"dd.MM.yyyy HH:mm:ss"
		};

		public KssDiagnosisReader([NotNull] IDataRepository<KssDiagnosisVariableSourceProfile> dataRepository,
		                          [NotNull] IClock clock)
		{
			// Only the concrete KssDiagnosisDataRepository is accepted, because its AddReference,
			// ReleaseReference and ReadData members are used; any other IDataRepository
			// implementation is rejected with the same ArgumentNullException as null.
			diagnosisVariableDataRepository = dataRepository as KssDiagnosisDataRepository ??
			                                  throw new ArgumentNullException(nameof(dataRepository));
			this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
		}

		public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
		{
			// The reference is held for the whole read; this outer catch covers failures outside
			// CreateValue's own try block, such as from AddReference, and reports them as
			// BadInternalError.
			return Task.Run(() =>
			                {
				                try
				                {
					                diagnosisVariableDataRepository.AddReference();
					                return CreateValue(readParameter);
				                }
				                catch (Exception)
				                {
					                return new DataSourceValue(readParameter.VariableInfo,
					                                           new DataValue(StatusCodes.BadInternalError),
					                                           readParameter.CallerState);
				                }
				                finally
				                {
					                diagnosisVariableDataRepository.ReleaseReference();
				                }
			                });
		}

		/// <inheritdoc />
		public KssDiagnosisVariableSourceProfile Profile => KssDiagnosisVariableSourceProfile.Instance;

		/// <inheritdoc />
		public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> bindings)
		{
			// No change notifications are ever pushed from this reader; values reach callers only
			// through ReadAsync.
			return Observable.Never<DataSourceValue>();
		}

		private static KssDiagnosisVariableDataInfo GetKssDiagnosisInfo(ReadParameter rp)
		{
			return rp.VariableInfo.GetRootVariableInfo() as KssDiagnosisVariableDataInfo;
		}

		/// <summary>
		/// A parameter matches a repository value when its data point Name and Path both equal the
		/// value's identifier, ignoring case; parameters without a diagnosis info never match.
		/// </summary>
		private static bool Match(ReadParameter readParameter, PRIDERIA.Contracts.DataAccess.DataValue dataValue)
		{
			var dataPointDescription = GetKssDiagnosisInfo(readParameter)?.DataPointDescription;
			return dataPointDescription != null &&
			       dataPointDescription.Name.Equals(dataValue.Identifier.Name, StringComparison.OrdinalIgnoreCase) &&
			       dataPointDescription.Path.Equals(dataValue.Identifier.Path, StringComparison.OrdinalIgnoreCase);
		}

		private DataSourceValue CreateValue(ReadParameter readParameter)
		{
			var diagnosisinfo = GetKssDiagnosisInfo(readParameter);
			// Variables whose root info is not a diagnosis info, or whose address scheme differs
			// from this profile's, are answered with BadTypeMismatch without touching the
			// repository.
			if (diagnosisinfo == null || readParameter.VariableInfo.Address.Scheme != Profile.Scheme)
			{
				return new DataSourceValue(readParameter.VariableInfo,
				                           new DataValue(StatusCodes.BadTypeMismatch),
				                           readParameter.CallerState);
			}

			try
			{
				var desc = diagnosisinfo.DataPointDescription;
				// A single identifier is requested and the first returned value is taken; an empty
				// result makes First throw inside the try, which ends as BadInternalError.
				var dataValue = diagnosisVariableDataRepository.ReadData(new[]
				                {
					                new DataIdentifier(desc.Name,
					                                   desc.Path)
				                })
				                .First();

				// The timestamp comes from the injected clock at read time, not from the
				// repository value.
				var timeStamp = clock.UtcNow;

				// A missing value yields a null Variant that still carries SourceDataType, rather
				// than an error status.
				if (dataValue.CurrentValue.Value == null)
				{
					return new DataSourceValue(diagnosisinfo,
					                           new DataValue(new Variant(Variant.Null,
					                                                     TypeInfo.Construct(diagnosisinfo.SourceDataType)),
					                                         timeStamp),
					                           readParameter.CallerState);
				}

				var variant = ToVariant(diagnosisinfo, desc, dataValue.CurrentValue.Value);
				return new DataSourceValue(diagnosisinfo, new DataValue(variant, timeStamp), readParameter.CallerState);
			}
			catch (FormatException)
			{
				// A FormatException from conversion is reported as BadOutOfRange; every other
				// failure falls to BadInternalError below.
				return new DataSourceValue(diagnosisinfo,
				                           new DataValue(StatusCodes.BadOutOfRange),
				                           readParameter.CallerState);
			}
			catch (Exception)
			{
				return new DataSourceValue(diagnosisinfo,
				                           new DataValue(StatusCodes.BadInternalError),
				                           readParameter.CallerState);
			}
		}

		private static Variant ToVariant(KssDiagnosisVariableDataInfo kssDiagnosisVariableDataInfo,
		                                 DataPointDescription description,
		                                 object currentValueValue)
		{
			// Scaling applies only when ScaleFactor differs from 1 by more than 1e-15; with a
			// factor of 1 each numeric case breaks out and the raw value passes through unchanged.
			var scaleFactor = Math.Abs(kssDiagnosisVariableDataInfo.ScaleFactor - 1d) > 1.0E-15;
			switch (description.Type)
			{
				case ValueType.Enum:
					var enumDataPointDescription = (EnumDataPointDescription) description;
					string enumValue;
					try
					{
						// Integer codes are looked up in ValueStrings, and an unknown code leaves
						// enumValue null; a value that is not a boxed int is cast to string
						// instead.
						enumDataPointDescription.ValueStrings.TryGetValue((int) currentValueValue, out enumValue);
					}
					catch (InvalidCastException)
					{
						enumValue = (string) currentValueValue;
					}

					return new Variant(enumValue);

				case ValueType.Char:
					// Only an sbyte char is turned into its numeric text; any other char value
					// breaks out to the generic conversion at the end.
					if (currentValueValue is sbyte)
					{
						return new Variant(string.Format("{0}", currentValueValue));
					}

					break;

				case ValueType.Bitfield:

					var bitfieldDataPointDescription = description as BitFieldDataPointDescription;
					// The raw value is cast to int and passed to GetBitIndexName; if the
					// description is not a BitFieldDataPointDescription the result is a null
					// Variant.
					var name = bitfieldDataPointDescription?.GetBitIndexName((int) currentValueValue);

					return new Variant(name);

				case ValueType.Float:
					if (scaleFactor)
					{
						// Multiplying by the double ScaleFactor gives a double that is cast back
						// to float, matching the float SourceDataType; for example 2.5f with a
						// factor of 0.1 gives 0.25f.
						return new Variant((float)((float) currentValueValue * kssDiagnosisVariableDataInfo.ScaleFactor));
					}

					break;

				case ValueType.Double:
					if (scaleFactor)
					{
						return new Variant((double) (currentValueValue) * kssDiagnosisVariableDataInfo.ScaleFactor);
					}

					break;

				// In this and the following integer cases the raw value times the double factor is
				// a double, matching the double SourceDataType chosen for scaled integers, e.g.
				// raw 250 with factor 0.1 gives 25.0; each unboxing cast must match the boxed type
				// exactly or an InvalidCastException ends as BadInternalError.
				case ValueType.Int64:
					if (scaleFactor)
					{
						return new Variant((long) (currentValueValue) * kssDiagnosisVariableDataInfo.ScaleFactor);
					}

					break;

				case ValueType.Int:
					if (scaleFactor)
					{
						return new Variant((int) currentValueValue * kssDiagnosisVariableDataInfo.ScaleFactor);
					}

					break;

				case ValueType.UInt64:
					if (scaleFactor)
					{
						return new Variant((ulong) (currentValueValue) * kssDiagnosisVariableDataInfo.ScaleFactor);
					}

					break;

				case ValueType.UInt:
					if (scaleFactor)
					{
						return new Variant((uint) currentValueValue * kssDiagnosisVariableDataInfo.ScaleFactor);
					}

					break;

				case ValueType.Short:
				case ValueType.UShort:
					if (scaleFactor)
					{
						return new Variant(Convert.ToDouble(currentValueValue) * kssDiagnosisVariableDataInfo.ScaleFactor);
					}

					break;
			}

			// SourceDataType is DateTime only for time quantities delivered as strings; the text
			// is parsed with DateTimeFormats, and an unparsable string yields a null Variant
			// rather than an error.
			if (kssDiagnosisVariableDataInfo.SourceDataType == typeof(DateTime))
			{
				return DateTime.TryParseExact((string) currentValueValue,
				                              DateTimeFormats,
				                              CultureInfo.InvariantCulture,
				                              DateTimeStyles.AssumeLocal |
				                              DateTimeStyles.AdjustToUniversal |
				                              DateTimeStyles.AllowInnerWhite |
				                              DateTimeStyles.AllowLeadingWhite |
				                              DateTimeStyles.AllowTrailingWhite,
				                              out DateTime dateTime)
					       ? new Variant(dateTime)
					       : Variant.Null;
			}

			// All remaining values are wrapped with SourceDataType as their type info, including
			// Bool, UChar and string types that have no scaling case.
			return new Variant(currentValueValue,
			                   TypeInfo.Construct(kssDiagnosisVariableDataInfo.SourceDataType));
		}

		public Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters,
		                                                    CancellationToken cancellationToken)
		{
			// Materialising the sequence once lets it be counted and indexed; an empty request
			// completes at once without touching the repository.
			var parameters = readParameters.ToList();
			if (!parameters.Any())
			{
				return Task.FromResult((IEnumerable<DataSourceValue>) Array.Empty<DataSourceValue>());
			}

			// The cancellation token only keeps the work from starting; once running, the read is
			// not interrupted by it.
			return Task.Run(() =>
			                {
				                try
				                {
					                diagnosisVariableDataRepository.AddReference();
					                var dataIdentifiers = new List<DataIdentifier>(parameters.Count);

					                // Result slots line up with parameter positions; slots for
					                // parameters without a data point description get
					                // BadTypeMismatch up front, and unlike CreateValue the address
					                // scheme is not checked here.
					                var values = new DataSourceValue[parameters.Count];
					                for (var i = 0; i < parameters.Count; i++)
					                {
						                var readParameter = parameters[i];
						                var desc = GetKssDiagnosisInfo(readParameter)?.DataPointDescription;
						                if (desc != null)
						                {
							                dataIdentifiers.Add(new DataIdentifier(desc.Name, desc.Path));
						                }
						                else
						                {
							                values[i] = new DataSourceValue(readParameter.VariableInfo,
							                                                new DataValue(StatusCodes.BadTypeMismatch),
							                                                readParameter.CallerState);
						                }
					                }

					                var timeStamp = clock.UtcNow;

					                // Distinct drops repeated identifiers as DataIdentifier
					                // equality defines them, and each returned value is matched
					                // against every parameter, so several parameters naming the
					                // same Name and Path all receive the same converted value.
					                foreach (var value in diagnosisVariableDataRepository.ReadData(dataIdentifiers.Distinct()))
					                {
						                foreach (var match in parameters
							                .Select((rp, index) => new { readParameter = rp, index })
							                .Where(arg => Match(arg.readParameter, value)))
						                {
							                var kssDiagnosisVariableDataInfo = GetKssDiagnosisInfo(match.readParameter);

							                // Null handling and conversion follow CreateValue, but
							                // here a FormatException is not singled out and
							                // reaches the generic catch below.
							                var dataValue = value.CurrentValue.Value == null
								                                ? new DataValue(new Variant(Variant.Null,
								                                                            TypeInfo.Construct(kssDiagnosisVariableDataInfo
									                                                                           .SourceDataType)),
								                                                timeStamp)
								                                : new
									                                DataValue(ToVariant(kssDiagnosisVariableDataInfo,
									                                                    kssDiagnosisVariableDataInfo.DataPointDescription,
									                                                    value.CurrentValue.Value),
									                                          timeStamp);

							                values[match.index] = new DataSourceValue(kssDiagnosisVariableDataInfo,
							                                                          dataValue,
							                                                          match.readParameter.CallerState);
						                }
					                }

					                // A parameter whose point got no value from the repository
					                // leaves its slot null in the returned array.
					                return values;
				                }
				                catch (StatusException ex)
				                {
					                // A StatusException replaces every result, including slots
					                // already filled, with its status code; any other failure does
					                // the same with BadInternalError.
					                return
						                parameters.Select(parameter =>
						                                  new DataSourceValue(parameter.VariableInfo,
						                                                      new DataValue(ex.StatusCode),
						                                                      parameter.CallerState));
				                }
				                catch (Exception)
				                {
					                return
						                parameters.Select(parameter =>
						                                  new DataSourceValue(parameter.VariableInfo,
						                                                      new DataValue(StatusCodes.BadInternalError),
						                                                      parameter.CallerState));
				                }
				                finally
				                {
					                diagnosisVariableDataRepository.ReleaseReference();
				                }
			                },
			                cancellationToken);
		}
	}
}
