// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the trace module of the client and its trace class.
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public class TraceClientModuleInfo : TraceModuleInfo
    {
        public TraceClientModuleInfo()
        {
            Name = "NormeTra.Client";
        }
    }

    public class TraceClient : TraceBase<TraceClientModuleInfo>
    {
    }
}
