#region Using Directives

using System;

using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// A data source that that returns a sine value which changes slowly.
    /// </summary>
    public class SineDataSource : ValueDataSource
    {
        /// <summary>
        /// Generates the next value.
        /// </summary>
        /// <remarks>
        /// This method is called by a timer once per second.
        /// </remarks>
        public override void GenerateNextValue(DataGenerator generator)
        {
            // One degree per call, so a full period takes 360 calls. Resetting at 360 keeps degree
            // within 0..359.
            degree++;

            if (degree >= 360)
            {
                degree = 0;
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
            // advance time by one second.
            GenerateNextValue(generator);
        }

        /// <summary>
        /// Returns the value for the specified node.
        /// </summary>
        public override DataValue Read(int address)
        {
            DataValue datavalue = new DataValue();
            datavalue.ServerTimestamp = DateTime.UtcNow;
           
            // Only address 0 exists. Other addresses get BadConfigurationError and no value.
            if (address == 0)
            {
                // Shifting the sine into 0..2 and scaling by 50 gives 0..100. For example, 0°
                // gives 50, 90° gives 100 and 270° gives 0.
                double value = (Math.Sin(degree * Math.PI / 180) + 1) * 50; //erzeugt einen sinus durchgang von der true value abhängig zwischen 0 und 100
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
        public override StatusCode Write(int address, Variant value, StatusCode status, DateTime timestamp)
        {
            // The sine is read-only. The value follows degree alone.
            return StatusCodes.BadNotWritable;
        }
        #region Private Fields
        private double degree;
        #endregion
    }
}
