/*
 * Runs method calls on a UA server in three steps. BeginCallTransaction creates a
 * CallTransactionHandle. BeginCall adds each method handle and its input arguments to that
 * transaction's parallel lists. FinishCallTransaction starts one background task per queued call.
 * Each task checks user access, checks argument count and types against the method node's
 * InputArguments property and prefills outputs with defaults from OutputArguments. It then invokes
 * the handle's dispatcher and reports the outcome, including thrown exceptions turned into status
 * codes, through the transaction's callback. The server used for all these reads comes from the
 * node manager passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    /// IMethodManager的实现类
    /// </summary>
    public sealed class VirtualMethodManager : IMethodManager
    {
        #region Constructors
        /// <summary>
        /// Throws on null, so every later call can dereference nodeManager without checks.
        /// </summary>
        public VirtualMethodManager(IStructureProviderManager nodeManager)
            => this.nodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));

        #endregion

        #region IMethodManager
        /// <summary>
        /// Always returns Good. totalItemCountHint is only recorded as ExpectedItemCount and is
        /// never checked against the number of calls that BeginCall actually queues.
        /// </summary>
        public StatusCode BeginCallTransaction(RequestContext context, uint totalItemCountHint, CallCompleteEventHandler callback, object callbackData, out TransactionHandle handle)
        {
            var callHandle = new CallTransactionHandle(context, callback, callbackData)
            {
                ExpectedItemCount = totalItemCountHint
            };

            // update output handle.
            handle = callHandle;

            // return success.
            return StatusCodes.Good;
        }

        public void FinishCallTransaction(TransactionHandle transaction)
        {
            // Any other transaction type is ignored without error, so no callback fires for it.
            if (!(transaction is CallTransactionHandle handle))
            {
                return;
            }

            // invoke the method manager.
            for (int ii = 0; ii < handle.MethodHandles.Count; ii++)
            {
                // MethodHandles and InputArguments are filled together by BeginCall, so the same
                // index pairs a method with its own arguments.
                var methodHandle = handle.MethodHandles[ii];
                var inputArguments = handle.InputArguments[ii];

                // The tasks are started and not awaited, so this method returns before any call
                // completes, and results reach the callback in any order. The locals declared
                // inside the loop give each lambda its own pair instead of the shared counter ii.
                Task.Run(() => CallMethodAsync(handle, methodHandle, inputArguments));
            }
        }

        /// <summary>
        /// Only queues the call after checking ownership and transaction state. Argument validation
        /// and invocation happen later, when FinishCallTransaction runs the queued calls.
        /// </summary>
        public StatusCode BeginCall(MethodOperationHandle methodHandle, IList<Variant> inputArguments)
        {
            if (methodHandle == null)
            {
                throw new ArgumentNullException(nameof(methodHandle));
            }

            // check that handle belongs to this manager.
            if (!ReferenceEquals(methodHandle.MethodManager, this))
            {
                throw new ArgumentException("MethodOperationHandle passed to wrong IMethodManager", nameof(methodHandle));
            }

            // check that transaction is valid.
            if (!(methodHandle.Transaction is CallTransactionHandle callHandle) || callHandle.Done)
            {
                // A transaction already marked Done is rejected, so no call can be queued after
                // completion.
                throw new ArgumentException("Transaction for MethodOperationHandle is not valid.", nameof(methodHandle));
            }

            // save method to handle.
            callHandle.MethodHandles.Add(methodHandle);

            // save arguments to handle.
            callHandle.InputArguments.Add(inputArguments);

            // data accepted for call.
            return StatusCodes.Good;
        }
        #endregion

        #region Private Methods
        private StatusCode CallMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments, out List<StatusCode> inputArgumentResults,
                                        out List<Variant> outputArguments)
        {
            // Both out parameters must be assigned before the early returns below.
            inputArgumentResults = null;
            outputArguments = null;
            // check the arguments.
            var inputDefs = nodeManager.Server.InternalClient.ReadValue<Argument[]>(context, methodHandle.MethodId, "InputArguments", null);

            // If the method node has no InputArguments value, the count checks are skipped and an
            // empty definition list is validated, so any supplied argument is then reported as
            // BadInvalidArgument.
            if (inputDefs != null)
            {
                // Example: a method defining 3 inputs and called with 2 returns
                // BadArgumentsMissing "Expected 3 arguments; got 2."; called with 4 it returns
                // BadTooManyArguments.
                if (inputDefs.Length > inputArguments.Count)
                {
                    return new StatusCode(StatusCodes.BadArgumentsMissing,
                        $"BadArgumentsMissing. Expected {inputDefs.Length} arguments; got {inputArguments.Count}.");
                }

                if (inputDefs.Length < inputArguments.Count)
                {
                    return new StatusCode(StatusCodes.BadTooManyArguments,
                        $"BadTooManyArguments. Expected {inputDefs.Length} arguments; got {inputArguments.Count}.");
                }
            }

            StatusCode error = CheckInputArguments(context, inputArguments, out inputArgumentResults, inputDefs ?? Array.Empty<Argument>());

            if (error.IsBad())
            {
                return error;
            }

            // get output arguments before calling method.
            var outputDefs = nodeManager.Server.InternalClient.ReadValue<Argument[]>(context, methodHandle.MethodId, "OutputArguments", null);

            // Without OutputArguments, outputArguments stays null and the result carries no
            // outputs. A null Dispatcher makes the call end with BadNotImplemented.
            if (outputDefs != null)
            {
                // Each slot is prefilled with the default for its declared data type and value
                // rank, so the list length matches the definitions even if the dispatcher sets
                // only some entries.
                outputArguments = new List<Variant>(outputDefs.Length);
                outputArguments.AddRange(outputDefs.Select(t => TypeUtils.GetDefaultValue(t.DataType, t.ValueRank, nodeManager.Server.TypeManager))
                    .Select(defaultValue => new Variant(defaultValue)));
            }

            // invoke the method and return the result.
            return methodHandle.Dispatcher?.Invoke(context, methodHandle, inputArguments, inputArgumentResults,
                                                     outputArguments) ?? StatusCodes.BadNotImplemented;
        }

        /// <summary>
        /// The access check runs first, so a denied user triggers none of the argument property
        /// reads.
        /// </summary>
        private CallMethodResult CallMethod(RequestContext context, MethodHandle methodHandle, IList<Variant> inputArguments)
        {
            // check permissions.
            if (methodHandle.UserAccessManager != null && !methodHandle.UserAccessManager.HasAccess(context, methodHandle))
            {
                return new CallMethodResult { StatusCode = StatusCodes.BadUserAccessDenied };
            }

            // check for argument errors.
            var error = this.CallMethod(context, methodHandle, inputArguments, out var inputArgumentResults, out var outputArguments);

            // construct the results.
            var result = new CallMethodResult { StatusCode = error };

            // Per-argument results are attached only for BadInvalidArgument. Count errors return
            // before CheckInputArguments runs, which leaves inputArgumentResults null.
            if (error == StatusCodes.BadInvalidArgument && inputArgumentResults != null)
            {
                result.InputArgumentResults = new StatusCodeCollection(inputArgumentResults);
            }

            // Outputs are attached only when the status is not bad, so a failed call returns no
            // partial output values.
            if (!error.IsBad() && outputArguments != null)
            {
                result.OutputArguments = new VariantCollection(outputArguments);
            }

            return result;
        }

        private void CallMethodAsync(CallTransactionHandle transactionHandle, MethodOperationHandle handle, IList<Variant> inputArguments)
        {
            // The stored callback is cast back to the delegate type that BeginCallTransaction
            // accepted.
            var callback = (CallCompleteEventHandler)transactionHandle.Callback;

            CallMethodResult result;

            // Exceptions are converted so that every queued call still reports through the
            // callback. StatusException keeps its own code; any other exception becomes
            // BadUnexpectedError with its message.
            try
            {
                result = CallMethod(transactionHandle.Context, handle.MethodHandle, inputArguments);
            }
            catch (StatusException e)
            {
                // copy result code even if its bad.
                result = new CallMethodResult { StatusCode = new StatusCode(e) };
            }
            catch (Exception e)
            {
                result = new CallMethodResult { StatusCode = new StatusCode(e, StatusCodes.BadUnexpectedError, e.Message) };
            }

            // Runs on the task's thread pool thread, once per queued call, so several callbacks
            // from one transaction can run at the same time.
            callback(handle, transactionHandle.CallbackData, result, false);
        }

        /// <summary>
        /// Produces one status per supplied argument, in order. It also collects one description
        /// for each type mismatch into a combined message.
        /// </summary>
        private StatusCode CheckInputArguments(RequestContext context, IList<Variant> inputArgs, out List<StatusCode> inputArgumentResults, IReadOnlyList<Argument> inputDefs)
        {
            var hasErrors = false;
            inputArgumentResults = new List<StatusCode>(inputArgs.Count);
            var server = nodeManager.Server;
            var sb = new StringBuilder();

            // check the arguments.
            for (var ii = 0; ii < inputArgs.Count; ii++)
            {
                // check for too many arguments.
                if (inputDefs == null || ii >= inputDefs.Count)
                {
                    // Arguments beyond the definitions are marked BadInvalidArgument, not
                    // BadTypeMismatch.
                    inputArgumentResults.Add(StatusCodes.BadInvalidArgument);
                    hasErrors = true;
                    continue;
                }

                // check if the variant has the correct type.
                if (TypeUtils.IsInstanceOfDataType(inputArgs[ii].Value, inputDefs[ii].DataType, inputDefs[ii].ValueRank, server.NamespaceUris, server.TypeManager) != null)
                {
                    // A non-null result from IsInstanceOfDataType is taken as a type match.
                    inputArgumentResults.Add(StatusCodes.Good);
                    continue;
                }

                // mark the arguments as bad.
                hasErrors = true;
                inputArgumentResults.Add(StatusCodes.BadTypeMismatch);

                // specify invalid argument in more detail.
                var typeNode = server.InternalClient.GetNodeMetadata(context, inputDefs[ii].DataType,
                    NodeMetadataMask.BrowseName, NodeClass.DataType);

                // If the data type node's browse name cannot be read, the built-in type name is
                // used instead. A ValueRank other than -1 adds "[]" to the expected side, and an
                // ArrayLength other than -1 adds it to the received side.
                var typeName = typeNode == null ? TypeUtils.GetBuiltInType(inputDefs[ii].DataType, server.TypeManager).ToString() : typeNode.BrowseName.Name;
                sb.Append("BadInvalidArgument: '" + inputDefs[ii].Name + "' ");
                sb.Append("expects a " + typeName + (inputDefs[ii].ValueRank != -1 ? "[]" : "") + " ");
                sb.Append($"got a {inputArgs[ii].DataType}{(inputArgs[ii].ArrayLength != -1 ? "[]" : "")}. ");
            }

            // One bad argument makes the whole check BadInvalidArgument, with all mismatch texts
            // joined. The individual entries keep their own BadTypeMismatch or BadInvalidArgument
            // codes.
            return hasErrors ? new StatusCode(StatusCodes.BadInvalidArgument, sb.ToString()) : StatusCodes.Good;
        }
        #endregion

        #region Private Fields
        private readonly IStructureProviderManager nodeManager;
        #endregion
    }
}
