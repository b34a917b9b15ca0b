// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the base node manager as method manager (call transactions, argument checks, dispatchers).
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        public virtual StatusCode BeginCallTransaction(RequestContext context, uint totalItemCountHint, CallCompleteEventHandler callback, object callbackData, out TransactionHandle handle)
        {
            handle = new CallTransactionHandle(context, callback, callbackData) { ExpectedItemCount = totalItemCountHint };
            return StatusCodes.Good;
        }

        public virtual StatusCode BeginCall(MethodOperationHandle methodHandle, IList<Variant> inputArguments)
        {
            if (methodHandle == null)
            {
                throw new ArgumentNullException(nameof(methodHandle));
            }

            CallTransactionHandle transaction = methodHandle.Transaction as CallTransactionHandle;
            if (transaction == null || transaction.Done)
            {
                throw new ArgumentException("The operation handle does not belong to an open call transaction.", nameof(methodHandle));
            }

            lock (transaction)
            {
                transaction.MethodHandles.Add(methodHandle);
                transaction.InputArguments.Add(inputArguments ?? new List<Variant>());
            }
            return StatusCodes.Good;
        }

        public virtual void FinishCallTransaction(TransactionHandle transaction)
        {
            CallTransactionHandle handle = transaction as CallTransactionHandle;
            if (handle == null || handle.Done)
            {
                return;
            }

            CallCompleteEventHandler callback = (CallCompleteEventHandler)handle.Callback;
            try
            {
                for (int ii = 0; ii < handle.MethodHandles.Count; ii++)
                {
                    CallMethodResult result;
                    try
                    {
                        result = CallMethod(handle.Context, handle.MethodHandles[ii].MethodHandle, handle.InputArguments[ii]);
                    }
                    catch (StatusException e)
                    {
                        result = new CallMethodResult { StatusCode = e.StatusCode };
                    }
                    catch (Exception e)
                    {
                        result = new CallMethodResult { StatusCode = new StatusCode(e, StatusCodes.BadUnexpectedError, e.Message) };
                    }

                    callback(handle.MethodHandles[ii], handle.CallbackData, result, false);
                }
            }
            finally
            {
                handle.Done = true;
            }
        }

        /// Checks access and input arguments, pre-sizes the output arguments from the method's OutputArguments and invokes the dispatcher.
        private CallMethodResult CallMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments)
        {
            MethodNode method = methodHandle.UserData as MethodNode ?? FindNodeInServer(methodHandle.MethodId) as MethodNode;
            if (method == null)
            {
                return new CallMethodResult { StatusCode = StatusCodes.BadMethodInvalid };
            }

            if (!method.Executable)
            {
                return new CallMethodResult { StatusCode = ServerStatusCodes.BadNotExecutable };
            }

            if (!HasAccess(context, methodHandle))
            {
                return new CallMethodResult { StatusCode = StatusCodes.BadUserAccessDenied };
            }

            Argument[] inputDefinitions = GetArguments(method, "InputArguments");
            Argument[] outputDefinitions = GetArguments(method, "OutputArguments");

            if (inputArguments.Count < inputDefinitions.Length)
            {
                return new CallMethodResult { StatusCode = StatusCodes.BadArgumentsMissing };
            }

            if (inputArguments.Count > inputDefinitions.Length)
            {
                return new CallMethodResult { StatusCode = StatusCodes.BadTooManyArguments };
            }

            List<StatusCode> inputArgumentResults = new List<StatusCode>();
            bool invalid = false;
            for (int ii = 0; ii < inputArguments.Count; ii++)
            {
                bool valid = inputArguments[ii].IsNull || TypeUtils.IsInstanceOfDataType(inputArguments[ii].Value, inputDefinitions[ii].DataType, inputDefinitions[ii].ValueRank, Server.NamespaceUris, Server.TypeManager) != null;
                inputArgumentResults.Add(valid ? StatusCodes.Good : StatusCodes.BadTypeMismatch);
                invalid |= !valid;
            }

            if (invalid)
            {
                CallMethodResult mismatch = new CallMethodResult { StatusCode = StatusCodes.BadInvalidArgument };
                mismatch.InputArgumentResults.AddRange(inputArgumentResults);
                return mismatch;
            }

            List<Variant> outputArguments = outputDefinitions.Select(d => new Variant(TypeUtils.GetDefaultValue(d.DataType, d.ValueRank, Server.TypeManager))).ToList();

            if (methodHandle.Dispatcher == null)
            {
                return new CallMethodResult { StatusCode = StatusCodes.BadNotImplemented };
            }

            StatusCode status = methodHandle.Dispatcher(context, methodHandle, inputArguments, inputArgumentResults, outputArguments);
            CallMethodResult result = new CallMethodResult { StatusCode = status };
            if (StatusCode.IsBad(status))
            {
                if (status == StatusCodes.BadInvalidArgument)
                {
                    result.InputArgumentResults.AddRange(inputArgumentResults);
                }
                return result;
            }

            result.OutputArguments.AddRange(outputArguments);
            return result;
        }

        private Argument[] GetArguments(MethodNode method, string propertyName)
        {
            VariableNode property = FindInMemoryNode(method.NodeId, WellKnownIds.HasProperty, false, new QualifiedName(propertyName, 0)) as VariableNode;
            if (property == null || property.Value.IsNull)
            {
                return Array.Empty<Argument>();
            }

            return ArgumentDecoder.ToArguments(property.Value.Value, Server.MessageContext);
        }
    }
}
