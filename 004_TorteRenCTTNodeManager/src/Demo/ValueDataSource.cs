#region Using Directives

using System;

using NormeTra.UaBase;

#endregion

namespace TorteRen.CTT.NodeManager.Demo
{
    /// <summary>
    /// A data source that computes the value of a simulated variable (address 0) and steps it on every simulation tick.
    /// </summary>
    public abstract class ValueDataSource
    {
        public StatusCode Status { get; set; } = StatusCodes.Good;

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;

        public abstract DataValue Read(int address);

        public abstract StatusCode Write(int address, Variant value, StatusCode status, DateTime timestamp);

        public abstract void GenerateNextValue(DataGenerator generator);

        public abstract void GenerateRandomValue(DataGenerator generator);
    }
}
