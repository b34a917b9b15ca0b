using NormeTra.UaBase;
using NormeTra.UaServer;

namespace Landalia.UaLandaliaRobotics
{
    /// <summary>
    /// The methods defined on the state machine.
    /// </summary>
    public interface ITraceStateMachineMethods
    {
        /// <summary>
        /// Invokes the Start Method.
        /// </summary>
        /// <param name="context">The context that defines the user account that initiated the request.</param>
        /// <param name="model">The state machine.</param>
        /// <param name="Name">Name of the trace</param>
        /// <param name="ConfigurationFileName">Name of the configuration file</param>
        /// <param name="DropFolderName">Name of the drop folder</param>
        StatusCode Start(RequestContext context, TraceStateMachineModel model, string Name, string ConfigurationFileName, string DropFolderName);

        /// <summary>
        /// Invokes the Stop Method.
        /// </summary>
        /// <param name="context">The context that defines the user account that initiated the request.</param>
        /// <param name="model">The state machine.</param>
        StatusCode Stop(RequestContext context, TraceStateMachineModel model);

        /// <summary>
        /// Invokes the Trigger Method.
        /// </summary>
        /// <param name="context">The context that defines the user account that initiated the request.</param>
        /// <param name="model">The state machine.</param>
        StatusCode Trigger(RequestContext context, TraceStateMachineModel model);
    }
}
