/*
 * Exposes a fixed engineering-unit description as a property child of another variable binding.
 * The value never comes from the source. ReadAsync answers at once with the stored EUInformation,
 * stamped with the clock's current time. ConvertFromSource replaces any incoming value with it,
 * keeping only the source timestamp and caller state.
 */
using System;
using System.Threading.Tasks;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Binding
{
    public class EuInformationBinding : VariableBinding
    {
        private readonly IClock clock;
        private readonly EUInformation euInformation;

        /// <summary>
        /// Initializes a new instance of the <see cref="EuInformationBinding"/> class.
        /// </summary>
        /// <param name="binding">The Binding.</param>
        /// <param name="browseName">The BrowseName</param>
        /// <param name="euInformation">The <see cref="EUInformation" />.</param>
        /// <param name="clock">The clock.</param>
        public EuInformationBinding(VariableBinding binding, string browseName, EUInformation euInformation,
            IClock clock) : base(binding)
        {
            // Stored as given and returned on every read.
            this.euInformation = euInformation;
            this.clock = clock;

            AbsoluteName = new AbsoluteName(browseName);
            // Name, original name and address all append the browse name to the parent's, e.g.
            // parent "Temp" and "EngineeringUnits" give "Temp.EngineeringUnits".
            OriginalName = binding.OriginalName + "." + browseName;
            SourceDataType = typeof(EUInformation);
            // No generic type and no dimensions: the value is a single EUInformation structure.
            GenericOpcType = null;
            Dimensions = Array.Empty<uint>();
            MaskedAccessLevels = AccessLevels.CurrentWrite;

            AsProperty();

            if (Description != null)
            {
                Description += $"; {browseName} {euInformation}";
            }

            Address = Profile.CreateAddress(binding.Address.AbsolutePath, binding.Address.Fragment + "." + browseName);
        }

        /// <inheritdoc />
        public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
        {
            return new DataSourceValue(this,
                new DataValue(new Variant(euInformation), dataSourceValue.DataValue.SourceTimestamp),
                dataSourceValue.CallerState);
        }

        /// <inheritdoc />
        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId) =>
            Array.Empty<VariableBinding>();

        /// <inheritdoc />
        public override Task<DataSourceValue> ReadAsync(object callerState, TimeSpan maxAge)
        {
            // Does not touch the source; the timestamp comes from the injected clock.
            return Task.FromResult(new DataSourceValue(this,
                new DataValue(new Variant(euInformation), clock.UtcNow), callerState));
        }
    }
}
