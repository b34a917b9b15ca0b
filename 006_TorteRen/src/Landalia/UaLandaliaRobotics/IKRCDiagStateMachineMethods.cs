using NormeTra.UaBase;
using NormeTra.UaServer;

namespace Landalia.UaLandaliaRobotics
{
    /// <summary>
    /// The methods defined on the state machine.
    /// </summary>
    public interface IKRCDiagStateMachineMethods
    {
        /// <summary>
        /// Invokes the Start Method.
        /// </summary>
        /// <param name="context">The context that defines the user account that initiated the request.</param>
        /// <param name="model">The state machine.</param>
        StatusCode Start(RequestContext context, KRCDiagStateMachineModel model);
    }
}
