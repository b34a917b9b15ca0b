// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the per-node results of history read and history update calls.
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    public class HistoryDataReadResult
    {
        public StatusCode StatusCode { get; set; }
        public byte[] ContinuationPoint { get; set; }
        public DataValueCollection DataValues { get; set; }
        public ModificationInfoCollection ModificationInfo { get; set; }
    }

    public class HistoryEventReadResult
    {
        public StatusCode StatusCode { get; set; }
        public byte[] ContinuationPoint { get; set; }
        public HistoryEventFieldListCollection Events { get; set; }
    }

    public class HistoryDataUpdateResult
    {
        public StatusCode StatusCode { get; set; }
        public List<StatusCode> OperationResults { get; set; }
    }

    public class HistoryEventUpdateResult
    {
        public StatusCode StatusCode { get; set; }
        public List<StatusCode> OperationResults { get; set; }
    }
}
