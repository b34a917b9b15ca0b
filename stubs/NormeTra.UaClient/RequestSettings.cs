// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the per-request settings (timeout, batching, diagnostics, request handle).
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public class RequestSettings
    {
        public int OperationTimeout { get; set; }
        public uint MaxOperationsPerRequest { get; set; }
        public DiagnosticsMasks DiagnosticsMasks { get; set; }
        public uint RequestId { get; set; }
    }
}
