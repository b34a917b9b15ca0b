/*
 * Backs a Boolean variable whose writes start or stop the demo node manager's simulation. Write
 * checks the component index, data type, status and timestamp in that order, then calls
 * StartSimulation or StopSimulation only when the written value differs from the stored one. The
 * new value and timestamp are stored only if that call returns a good status.
 */
namespace TorteRen.CTT.NodeManager.Demo
{
    #region Using Directives

    using System;

    using NormeTra.UaBase;
    using NormeTra.UaServer;
    
    #endregion

    internal class SimulationActiveDataSource : DataVariableDataSource
    {
        #region private Members
        private readonly DemoNodeManager nodeManager;
        #endregion

        public SimulationActiveDataSource(DemoNodeManager nm)
        {
            nodeManager = nm;
        }

        #region DataVariableDataSource Members

        /// <summary>
        /// Override write for SimulationActive variable
        /// </summary>
        public override StatusCode Write(int componentIndex, Variant value, StatusCode status, DateTime timestamp)
        {
            if (componentIndex == 0)
            {
                // Both checks must pass, so an array of Booleans is rejected just like another
                // data type.
                if (value.DataType != BuiltInType.Boolean || value.ValueRank != ValueRanks.Scalar)
                {
                    return StatusCodes.BadTypeMismatch;
                }

                // status codes cannot be set by the client.
                if (status != Status)
                {
                    // The status passed in must equal the current Status; any other status is
                    // refused, so a write can never change it.
                    return StatusCodes.BadWriteNotSupported;
                }

                // server generates a new timestamp is client does not provide one.
                if (timestamp == DateTime.MinValue)
                {
                    timestamp = DateTime.UtcNow;
                }

                // data simulation.
                if (value.ToBoolean() != Value.ToBoolean())
                {
                    // Reached only on a real change; writing the value already held skips the node
                    // manager, and the incoming status, equal to Status, is returned as the
                    // result.
                    if (value.ToBoolean())
                    {
                        status = nodeManager.StartSimulation(nodeManager.Server.DefaultRequestContext);
                    }
                    else
                    {
                        status = nodeManager.StopSimulation(nodeManager.Server.DefaultRequestContext);
                    }
                }

                // On failure the stored value and timestamp stay as they were, so the variable
                // keeps showing the previous simulation state.
                if (!status.IsGood())
                {
                    return status;
                }

                Value = value;
                Timestamp = timestamp;

                return status;
            }

            // Only component 0 exists on this variable.
            return StatusCodes.BadConfigurationError;
        }

        #endregion
    }
}
