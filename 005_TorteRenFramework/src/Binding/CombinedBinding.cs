/*
 * Presents several source variables as one read-only virtual variable whose value is computed by a
 * caller-supplied function. The base is built from a virtual data info whose address and initial
 * value are derived from the inner variables. A read fans out to every inner variable
 * concurrently. It then either passes on the first bad status or hands all values, in the inner
 * list's order, to the combine function. Writes and chunk reads are disabled, and no element
 * bindings are offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.SourceProfiles;
using NormeTra.UaBase;

namespace TorteRen.Framework.Binding
{
    /// <summary>
    /// Variable binding, which combine variables with one function.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class CombinedBinding<T> : VariableBinding
    {
        /// <summary>
        /// Receives the inner values in the same order as the inner infos array.
        /// </summary>
        private readonly Func<Variant[], T> combine;

        /// <summary>
        /// The variables, that should be combined.
        /// </summary>
        private IList<IVariableInfo> InnerInfos { get;}

        /// <summary>
        /// Combined variable binding, which combine variables with one function.
        /// </summary>
        /// <param name="innerInfos">The variable infos, that should be combined.</param>
        /// <param name="combineFunc">The function, that should be applied.</param>
        /// <param name="browseName">The name of the property.</param>
        /// <param name="clock"></param>
        public CombinedBinding(IVariableInfo[] innerInfos, Func<Variant[], T> combineFunc,
            string browseName, IClock clock) :
            base(CreateVirtualVariableDataInfo(clock, browseName, innerInfos, combineFunc))
        {
            InnerInfos = innerInfos;
            // These checks run after the base constructor, which has already called
            // CreateVirtualVariableDataInfo with the same arguments.
            if (!InnerInfos.Any())
            {
                throw new ArgumentException("The inner bindings doesn't have any element!",
                    nameof(innerInfos));
            }
            combine = combineFunc ?? throw new ArgumentNullException(nameof(combineFunc));

            // The sampling interval is raised to the smallest inner interval when it is lower,
            // e.g. inner intervals 100 and 500 and a current value of 50 give 100.
            var innerSampling = InnerInfos.Min(info => info.MinimumSamplingInterval);
            if (this.MinimumSamplingInterval < innerSampling)
            {
                this.MinimumSamplingInterval = innerSampling;
            }
        }

        /// <inheritdoc />
        public override bool CanBeChunkRead => false;

        /// <inheritdoc />
        public override bool CanBeRead => true;

        /// <inheritdoc />
        public override bool CanBeWrite => false;


        /// <inheritdoc />
        public override SourceProfile.SourceCapabilities Capabilities => SourceProfile.SourceCapabilities.Read;

        /// <inheritdoc />
        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId) =>
            Array.Empty<VariableBinding>();

        /// <inheritdoc />
        public override DataSourceValue ConvertFromSource(DataSourceValue sourceValue) => sourceValue;

        /// <inheritdoc />
        public override async Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge)
        {
            // All inner reads start together and are awaited as a group; Task.WhenAll keeps the
            // results in the inner list's order.
            var readValues =
                await Task.WhenAll(InnerInfos.Select(binding => binding.ReadAsync(callerState, maxAge))
                    .ToArray());

            // Check if something is bad
            var badValue = readValues.FirstOrDefault(value => value.DataValue.StatusCode.IsBad());
            // The first bad result in list order decides the returned status and timestamp, and no
            // combination is attempted.
            if (badValue != null)
            {
                return new DataSourceValue(this,
                    new DataValue(badValue.DataValue.StatusCode) {SourceTimestamp = badValue.DataValue.SourceTimestamp},
                    callerState);
            }

            // The combined value is stamped with the newest of the inner source timestamps.
            var maxSourceTimestamp = readValues.Max(value => value.DataValue.SourceTimestamp);

            try
            {
                // An exception from the combine function becomes a status built from that
                // exception, with no timestamp.
                var newValue = combine(readValues.Select(value => value.DataValue.WrappedValue).ToArray());

                return new DataSourceValue(this,
                    new DataValue(new Variant(newValue, TypeInfo.Construct(typeof(T))),
                        maxSourceTimestamp), callerState);
            }
            catch (Exception exception)
            {
                return new DataSourceValue(this, new DataValue(new StatusCode(exception)), callerState);
            }
        }

        #region private methods

        private static VirtualVariableDataInfo CreateVirtualVariableDataInfo(IClock clock, string browseName,
            IEnumerable<IVariableInfo> variableInfos, Func<Variant[], T> combineFunc)
        {
            // Inner browse names are joined with "&", e.g. A, B and C give "A&B&C"; this name is
            // used in the address and in the warning text.
            var name =
                variableInfos.Aggregate("", (combName, vb) => combName == "" ? vb.BrowseName : combName + "&" + vb.BrowseName);

            Variant defaultVariant;
            try
            {
                // The initial value is the combine function applied to the inner initial values.
                // If that throws, a warning is logged and default(T) is used so construction still
                // completes.
                defaultVariant = new Variant(combineFunc(variableInfos.Select(info => info.InitialValue).ToArray()),
                    TypeInfo.Construct(typeof(T)));
            }
            catch (Exception e)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "Cannot calculate the combined initial value of " + name + "!");
                defaultVariant = new Variant(default(T), TypeInfo.Construct(typeof(T)));
            }

            // The address sits under the virtual profile at "Combined/" plus the joined name, with
            // the given browse name.
            return new VirtualVariableDataInfo(VirtualVariableSourceProfile.Instance.CreateAddress(
                    "Combined/" + name, browseName), VirtualVariableSourceProfile.Instance, defaultVariant, typeof(T),
                clock, false);
        }

        #endregion
    }
}
