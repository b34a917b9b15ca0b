// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the transactions that group the read/write/monitoring/call operations handed to one IO or method manager.
using System;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class TransactionHandle
    {
        protected TransactionHandle(RequestContext context, Delegate callback, object callbackData)
        {
            Context = context;
            Callback = callback;
            CallbackData = callbackData;
        }

        public RequestContext Context { get; private set; }
        /// The completion callback; its delegate type depends on the transaction type (ReadCompleteEventHandler, ...).
        public dynamic Callback { get; private set; }
        public object CallbackData { get; private set; }
        public bool Done { get; set; }
        public uint ExpectedItemCount { get; set; }
        public object UserData { get; set; }
    }

    public class DataTransactionHandle : TransactionHandle
    {
        public DataTransactionHandle(RequestContext context, TransactionType transactionType, Delegate callback, object callbackData) : base(context, callback, callbackData)
        {
            TransactionType = transactionType;
            NodeHandles = new List<NodeAttributeOperationHandle>();
            Settings = new List<object>();
            ItemHandles = new List<MonitoredItemOperationHandle>();
        }

        public TransactionType TransactionType { get; private set; }
        public double MaxAge { get; set; }
        public TimestampsToReturn TimestampsToReturn { get; set; }
        internal List<NodeAttributeOperationHandle> NodeHandles { get; private set; }
        internal List<MonitoredItemOperationHandle> ItemHandles { get; private set; }
        internal List<object> Settings { get; private set; }
    }

    public class CallTransactionHandle : TransactionHandle
    {
        public CallTransactionHandle(RequestContext context, CallCompleteEventHandler callback, object callbackData) : base(context, callback, callbackData)
        {
            MethodHandles = new List<MethodOperationHandle>();
            InputArguments = new List<IList<Variant>>();
        }

        public List<MethodOperationHandle> MethodHandles { get; private set; }
        public List<IList<Variant>> InputArguments { get; private set; }
    }
}
