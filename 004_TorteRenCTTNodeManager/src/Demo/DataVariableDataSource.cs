/*
 * Stores one value, status and timestamp for component 0 and serves reads and writes of it; any
 * other component index fails with BadConfigurationError. Write sets all three fields together,
 * and Read wraps them in a DataValue stamped with the current UTC server time. GenerateRandomValue
 * replaces the value using the built-in type from TypeInfo and refreshes the timestamp.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager.Demo
{
    #region DataVariableChanged
    /// <summary>
    /// Raised when the underlying buffer is written to.
    /// </summary>
    /// <param name="dataSource">The source of the variable.</param>
    public delegate void DataVariableChanged(DataVariableDataSource dataSource);
    #endregion

    #region DataVariableDataSource
    /// <summary>
    /// Holds the value, status and timestamp of a data variable (component 0) of the given type.
    /// </summary>
    public class DataVariableDataSource
    {
        public TypeInfo TypeInfo { get; set; } = TypeInfo.Unknown;

        public Variant Value { get; set; }

        public StatusCode Status { get; set; } = StatusCodes.Good;

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;

        public virtual DataValue Read(int componentIndex)
        {
            // Only index 0 exists, so Read(1) returns a DataValue that carries just
            // BadConfigurationError and no value.
            if (componentIndex != 0)
            {
                return new DataValue(StatusCodes.BadConfigurationError);
            }

            return new DataValue(Value, Timestamp) { StatusCode = Status, ServerTimestamp = DateTime.UtcNow };
        }

        public virtual StatusCode Write(int componentIndex, Variant value, StatusCode status, DateTime timestamp)
        {
            if (componentIndex != 0)
            {
                return StatusCodes.BadConfigurationError;
            }

            Value = value;
            Status = status;
            // DateTime.MinValue means no source timestamp was given, so the time of the write is
            // used instead.
            Timestamp = timestamp == DateTime.MinValue ? DateTime.UtcNow : timestamp;
            return StatusCodes.Good;
        }

        public virtual void GenerateRandomValue(DataGenerator generator)
        {
            // Status is left unchanged. TypeInfo starts as Unknown, so its BuiltInType decides
            // which kind of value the generator returns.
            Value = new Variant(generator.GetRandom(TypeInfo.BuiltInType));
            Timestamp = DateTime.UtcNow;
        }
    }
    #endregion
}
