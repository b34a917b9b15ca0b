using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// results of TransferSubscriptionFromSession
    /// </summary>
    public class TransferFromSessionResult
    {
        //subscription transferred
        public Subscription Subscription;

        //code describing the result of the transfer
        public StatusCode StatusCode;

        //available sequence numbers
        public List<uint> AvailableSequenceNumbers;
    }
}
