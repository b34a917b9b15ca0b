#region Using Directives

using System;

using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// A data source that that returns a sawtooth wave for byte values.
    /// </summary>
    public class SawToothDataSource : ValueDataSource
    {
        /// <summary>
        /// Generates the next value.
        /// </summary>
        /// <remarks>
        /// This method is called by a timer once per second.
        /// </remarks>
        public override void GenerateNextValue(DataGenerator generator)
        {
            // Rises from 0 to 100, then falls back to 0. Each leg takes 100 calls, so one full
            // cycle takes 200 calls.
            if (up)
            {
                value++;

                // The direction flips on the call that reaches a bound. Both 100 and 0 therefore
                // appear once per cycle, and the byte never leaves 0..100.
                if (value >= 100)
                {
                    up = false;
                }
            }
            else
            {
                value--;

                if (value <= 0)
                {
                    up = true;
                }
            }
        }

        /// <summary>
        /// Generates a random value.
        /// </summary>
        /// <remarks>
        /// This method is called when the client writes the Simulate attribute with a false value and a good status code.
        /// </remarks>
        public override void GenerateRandomValue(DataGenerator generator)
        {
            // the saw tooth sets the next value wants it it requested.
            GenerateNextValue(generator);
        }

        /// <summary>
        /// Returns the value for the specified node.
        /// </summary>
        public override DataValue Read(int address)
        {
            DataValue datavalue = new DataValue();
            datavalue.ServerTimestamp = DateTime.UtcNow;

            // Only address 0 exists. Any other address gets BadConfigurationError and no value.
            if (address == 0)
            {
                datavalue.WrappedValue = new Variant(value);
                datavalue.StatusCode = Status;
                datavalue.SourceTimestamp = DateTime.UtcNow;

                return datavalue;
            }

            datavalue.StatusCode = StatusCodes.BadConfigurationError;
            return datavalue;
        }

        /// <summary>
        /// Writes the value for the node.
        /// </summary>
        public override StatusCode Write(int address, Variant newValue, StatusCode status, DateTime timestamp)
        {
            // The sawtooth is read-only. Its value changes only through GenerateNextValue.
            return StatusCodes.BadNotWritable;
        }

        #region Private Fields
        private byte value;
        private bool up = true;
        #endregion
    }
}
