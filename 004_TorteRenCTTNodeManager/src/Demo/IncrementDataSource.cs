#region Using Directives

using System;

using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// A data source that that returns values which increment by one.
    /// </summary>
    public class IncrementDataSource : ValueDataSource
    {
        /// <summary>
        /// Generates the next value.
        /// </summary>
        /// <remarks>
        /// This method is called by a timer once per second.
        /// </remarks>
        public override void GenerateNextValue(DataGenerator generator)
        {
            // Advances by exactly one per timer tick. A client write sets the starting point for
            // later increments.
            current++;
        }

        /// <summary>
        /// Generates a random value.
        /// </summary>
        /// <remarks>
        /// This method is called when the client writes the Simulate attribute with a false value and a good status code.
        /// </remarks>
        public override void GenerateRandomValue(DataGenerator generator)
        {
            GenerateNextValue(generator);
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
                // SourceTimestamp is always the read time, so a timestamp passed to Write is never
                // reflected here.
                datavalue.WrappedValue = new Variant(current);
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
            if (address == 0)
            {
                // Only writes with a good status are accepted. An uncertain or bad status leaves
                // the counter unchanged.
                if (status.IsGood())
                {
                    // Only the value changes here. Status stays as it was, and the timestamp
                    // argument is not stored.
                    current = value.ToUInt32(); 
                    return StatusCodes.Good;
                }

                return StatusCodes.BadWriteNotSupported;
            }

            return StatusCodes.BadConfigurationError;
        }

        #region Private Fields
        private uint current;
        #endregion
    }
}
