/*
 * Backs a scalar UInt32 variable holding the simulation speed. Write applies the same index, type,
 * status and timestamp checks as the simulation switch, forwards a changed speed to
 * SetSimulationSpeed, and stores the value and timestamp only when that call returns a good
 * status.
 */
namespace TorteRen.CTT.NodeManager.Demo
{
    #region Using Directives

    using System;

    using NormeTra.UaBase;
    using NormeTra.UaServer;
    
    #endregion

    internal class SimulationSpeedDataSource : DataVariableDataSource
    {
        #region private Members
        private readonly DemoNodeManager nodeManager;
        #endregion

        public SimulationSpeedDataSource(DemoNodeManager nm)
        {
            nodeManager = nm;
        }

        #region DataVariableDataSource Members

        public override StatusCode Write(int componentIndex, Variant value, StatusCode status, DateTime timestamp)
        {
            if (componentIndex != 0)
            {
                return StatusCodes.BadConfigurationError;
            }

            if (value.DataType != BuiltInType.UInt32 || value.ValueRank != ValueRanks.Scalar)
            {
                return StatusCodes.BadTypeMismatch;
            }

            // status codes cannot be set by the client.
            if (status != Status)
            {
                return StatusCodes.BadWriteNotSupported;
            }

            // server generates a new timestamp is client does not provide one.
            if (timestamp == DateTime.MinValue)
            {
                timestamp = DateTime.UtcNow;
            }

            // data simulation speed.
            if (value.ToUInt32() != Value.ToUInt32())
            {
                // Skipped when the speed is unchanged: if 1000 is stored and 1000 is written, the
                // node manager is not called and the unchanged status is returned.
                status = nodeManager.SetSimulationSpeed(nodeManager.Server.DefaultRequestContext, value.ToUInt32());
            }

            // A bad status leaves the old speed and timestamp in place.
            if (!status.IsGood())
            {
                return status;
            }

            Value = value;
            Timestamp = timestamp;

            return status;
        }

        #endregion
    }
}
