using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.ProConOS.PLCopen
{
    /// <summary>
    /// The methods of the CtrlResourceType's MethodSet.
    /// </summary>
    public interface ICtrlResourceMethods
    {
        StatusCode MethodSet_Start(RequestContext context, CtrlResourceModel model);

        StatusCode MethodSet_Stop(RequestContext context, CtrlResourceModel model);
    }
}
