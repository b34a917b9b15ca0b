/*
 * Builds the variable bindings used by the framework. One kind is an inline binding that evaluates
 * a delegate and falls back to a default value. Another is a constant inline binding flagged as
 * internally updated. The last is a push binding whose value lives in a virtual variable data
 * info, addressed under a component's address by the browse name.
 */
using System;
using TorteRen.Core.Time;
using TorteRen.Core.Trace;
using LandaliaTrace = TorteRen.Core.Trace.LandaliaLoggerTemplate<TorteRen.Framework.TraceModule.ModuleInfo>;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataSource;
using NormeTra.UaBase;

namespace TorteRen.Framework.Implementation
{
    public static class BindingBuilder
    {
        public static VariableBinding GetBinding<TValue>(Func<TValue> createValueFunc,
            string browseName,
            TValue defaultValue,
            IClock clock)
        {
            try
            {
                return new InlineBinding<TValue>(createValueFunc, browseName, defaultValue, clock);
            }
            catch (Exception ex)
            {
                // The failure is logged here, and the bare throw rethrows the original exception
                // with its stack trace intact.
                LandaliaTrace.Error(ex, $"Create inline binding {browseName} failed!");
                throw;
            }
        }

        public static VariableBinding GetBinding<TValue>(TValue constantValue, string browseName,
            IClock clock)
        {
            // The binding is built from a fixed value with no delegate, and the result of
            // SetUpdateType is what callers receive.
            return new InlineBinding<TValue>(constantValue, browseName, clock, false)
                .SetUpdateType(UpdateType.Internal);
        }

        public static VariableBinding GetPushBinding<TValue>(TValue startValue,
                                                     string browseName,
                                                     IClock clock, 
                                                     SourceProfile profile,
                                                     DataAddress componentAddress)
        {
            var address = GetVariableAddress(profile, componentAddress, browseName);
            // The start value is wrapped with type info taken from TValue, not from the runtime
            // type of the value.
            var variant = new Variant(startValue, TypeInfo.Construct(typeof(TValue)));
            var dataInfo = new VirtualVariableDataInfo(address, profile, variant, typeof(TValue), clock, false);
            return new PushBinding<TValue>(browseName, clock, dataInfo);
        }

        private static DataAddress GetVariableAddress(SourceProfile profile, DataAddress address, string name)
        {
            // Precedence makes this read HasFragment ? (Fragment + "." + name) : (name ?? ""). A
            // fragment "Motor" with name "Speed" gives "Motor.Speed", and a null name with no
            // fragment gives "".
            return profile.CreateAddress(
                address.AbsolutePath,
                address.HasFragment ? $"{address.Fragment}.{name}" : name ?? "",
                ""
            );
        }
    }
}
