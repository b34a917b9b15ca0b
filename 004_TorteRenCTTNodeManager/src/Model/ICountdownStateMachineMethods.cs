using System.CodeDom.Compiler;
using System.Xml.Serialization;

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.CTT.NodeManager.Model
{			
	#region CountdownStateMachineType Interface
	/// <remarks />
    public interface ICountdownStateMachineMethods
    {
        #region Public Methods
        
        /// <remarks />
        StatusCode Halt(
            RequestContext context,
            CountdownStateMachineModel model);
            
        /// <remarks />
        StatusCode Reset(
            RequestContext context,
            CountdownStateMachineModel model);
            
        /// <remarks />
        StatusCode Resume(
            RequestContext context,
            CountdownStateMachineModel model);
            
        /// <remarks />
        StatusCode Start(
            RequestContext context,
            CountdownStateMachineModel model);
            
        /// <remarks />
        StatusCode Suspend(
            RequestContext context,
            CountdownStateMachineModel model);
        #endregion
    }
    #endregion
}
