#region Using Directives

using System;
using TorteRen.CTT.NodeManager.Model;
using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// A data source that that returns random access rights option set values.
    /// </summary>
    public class OptionSetDataSource : ValueDataSource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionSetDataSource"/> class.
        /// </summary>
        public OptionSetDataSource()
        {
            // Created once and never replaced. Writes modify this instance in place through Apply.
            value = new AccessRights();
        }

        /// <summary>
        /// Generates the next value.
        /// </summary>
        /// <remarks>
        /// This method is called by a timer once per second.
        /// </remarks>
        public override void GenerateNextValue(DataGenerator generator)
        {
            // Each timer tick produces an unrelated random value, not a step from the previous
            // one.
            GenerateRandomValue(generator);
        }

        /// <summary>
        /// Generates a random value.
        /// </summary>
        /// <remarks>
        /// This method is called when the client writes the Simulate attribute with a false value and a good status code.
        /// </remarks>
        public override void GenerateRandomValue(DataGenerator generator)
        {
            byte next = generator.GetRandomByte();
            // Shifting a random byte right by 5 keeps only its top three bits, so Flags ranges
            // over 0..7. For example, 229 >> 5 = 7.
            next >>= 5;
            value.Flags = (AccessRightsFlags)next;
        }

        /// <summary>
        /// Returns the value for the specified node.
        /// </summary>
        public override DataValue Read(int address)
        {
            DataValue datavalue = new DataValue();
            datavalue.ServerTimestamp = DateTime.UtcNow;

            if (address == 0)
            {
                datavalue.WrappedValue = new Variant((IEncodeable)value);
                datavalue.StatusCode = Status;
                // Uses the stored Timestamp, which only Write sets. Randomly generated values
                // therefore keep the timestamp of the last write.
                datavalue.SourceTimestamp = Timestamp;
                return datavalue;
            }
            datavalue.StatusCode = StatusCodes.BadConfigurationError;
            return datavalue;
        }

        /// <summary>
        /// Writes the value for the specified node.
        /// </summary>
        public override StatusCode Write(int address, Variant newValue, StatusCode status, DateTime timestamp)
        {
            // MinValue means no timestamp was supplied, so the current time is used instead.
            if (timestamp == DateTime.MinValue)
            {
                timestamp = DateTime.UtcNow;
            }

            if (address == 0)
            {
                AccessRights eu = newValue.GetValue<AccessRights>(null);

                // When the conversion gives null, value, Status and Timestamp all stay unchanged.
                if (eu == null)
                {
                    return StatusCodes.BadTypeMismatch;
                }

                value.Apply(eu);
                // The client-supplied status is stored here and returned by later reads.
                Status = status;
                Timestamp = timestamp;

                return StatusCodes.Good;
            }

            return NormeTra.UaBase.StatusCodes.Bad;
        }

        #region Private Fields
        private readonly AccessRights value;
        #endregion
    }
}
