using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.ProConOS.PLCopen
{
    /// <summary>
    /// The methods of the CtrlConfigurationType's MethodSet.
    /// </summary>
    public interface ICtrlConfigurationMethods
    {
        StatusCode MethodSet_Start(RequestContext context, CtrlConfigurationModel model);

        StatusCode MethodSet_Stop(RequestContext context, CtrlConfigurationModel model);
    }
}
