/*
 * Exposes a fixed value as a property of a KRL variable binding. The value is either a Boolean
 * telling whether the signal is an input or a UInt16 parameter. It is set once in the constructor
 * and never taken from the data source. Both constructors set the value, description, clock and
 * SourceDataType, then share Initialize for the name, the address and the property setup.
 */
using System;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using StatusCode = NormeTra.UaBase.StatusCode;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings {
    public class SignalParameterBinding : VariableBinding {

        private readonly IClock clock;
        private readonly Variant value;

        public SignalParameterBinding(KrlVariableBinding binding, string browseName, bool isInput, IClock clock)
            : base(binding) {
            value = new Variant(isInput);
            // The description is extended only when the parent binding carried one.
            if ( Description != null ) {
                Description += "; " + browseName + " " + ( isInput ? "isInput" : "isOutput" );
            }

            this.clock = clock;
            SourceDataType = typeof(Boolean);
            Initialize(binding, browseName);
        }

        public SignalParameterBinding(KrlVariableBinding binding, string browseName, UInt16 parameter, IClock clock)
            : base(binding) {
            value = new Variant(parameter);
            if ( Description != null ) {
                Description += $"; {browseName} {parameter}";
            }

            this.clock = clock;
            SourceDataType = typeof(UInt16);
            Initialize(binding, browseName);
        }

        public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue) {
            // Whatever the source delivers, only its timestamp is kept; the value is always the
            // fixed constant.
            var dataValue = new DataValue(value, dataSourceValue.DataValue.SourceTimestamp);
            return new DataSourceValue(this, dataValue, dataSourceValue.CallerState);
        }

        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId) {
            return Array.Empty<VariableBinding>();
        }

        public override Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge) {
            // Reads do not touch the data source. The constant is stamped with the current time
            // from the injected clock, and maxAge has no effect.
            var dataValue = new DataValue(value, clock.UtcNow);
            return Task.FromResult(new DataSourceValue(this, dataValue, callerState));
        }

        private void Initialize(KrlVariableBinding binding, string browseName) {
            AbsoluteName = new AbsoluteName(browseName, "http://landalia.com/UA/Robotics/");
            // The name and the address fragment below both append the browse name to the parent's
            // value after a dot.
            OriginalName = binding.OriginalName+ "." + browseName;
            GenericOpcType = null;
            Dimensions = Array.Empty<uint>();
            MaskedAccessLevels = AccessLevels.CurrentWrite;
            AsProperty();
            Address = Profile.CreateAddress(
               binding.Address.AbsolutePath,
               binding.Address.Fragment + "." + browseName,
               "");
        }
    }
}
