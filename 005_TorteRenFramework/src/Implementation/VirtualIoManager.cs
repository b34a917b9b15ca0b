/*
 * Handles the server's attribute reads and writes and its monitored-item requests for nodes whose
 * handle carries an IDataInfo as user data. Each Begin method first validates its operation handle
 * through one of the two CheckTransactionHandle overloads. It then does the work itself for reads
 * and writes, or hands it to NodeManager for monitoring. It reports the outcome by casting the
 * transaction's untyped Callback to the completion delegate that matches the operation. Monitoring
 * requests and non-Value reads complete before the method returns. Value reads and writes complete
 * later, from a task continuation, so a returned Good only means the request was accepted.
 */
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using System;
using UaServer = NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    public class VirtualIoManager : BaseIoManager
    {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor; this class adds no state of its
        /// own.
        /// </summary>
        public VirtualIoManager(VirtualRootFolder virtualRootFolder, IStructureProviderManager nodeManager) : base(virtualRootFolder, nodeManager)
        {
        }

        /// <summary>
        /// An invalid handle makes this method throw rather than return a status; the real outcome
        /// of the change reaches the caller only through the completion handler.
        /// </summary>
        public override NormeTra.UaBase.StatusCode BeginModifyDataMonitoring(UaServer.MonitoredItemOperationHandle operationHandle, NormeTra.UaBase.MonitoredItemModifyRequest settings)
        {
            var operation = CheckTransactionHandle(operationHandle);
            var modifyDataMonitoringResult = NodeManager.ModifyDataMonitoring(operation.Context, operationHandle.ItemHandle, settings);

            // The cast only succeeds if the transaction was created for a modify operation; any
            // other delegate type throws InvalidCastException here.
            var handler = (UaServer.ModifyDataMonitoringCompleteEventHandler)operation.Callback;
            handler(operationHandle, operation.CallbackData, modifyDataMonitoringResult, false);

            // Returning 0 signals that the request was taken; failures travel in the result given
            // to the handler.
            return 0;
        }

        public override NormeTra.UaBase.StatusCode BeginRead(UaServer.NodeAttributeOperationHandle operationHandle, NormeTra.UaBase.ReadValueId settings)
        {
            if(settings == null)
                throw new ArgumentNullException(nameof(settings));

            // Malformed calls throw, while an unknown node or an invalid attribute id returns a
            // Bad status without invoking the completion handler.
            var operationResult = CheckTransactionHandle(operationHandle, settings.AttributeId, out var transaction, out var dataInfo);

            if(!operationResult.IsGood()) return operationResult;

            var readCompleteHandler = (UaServer.ReadCompleteEventHandler)transaction.Callback;
            if(settings.AttributeId == NormeTra.UaBase.Attributes.Value)
            {
                // Only nodes backed by IVariableAccess have a Value, so object nodes get
                // BadNotReadable.
                if(!(dataInfo is IVariableAccess variable))
                    return NormeTra.UaBase.StatusCodes.BadNotReadable;

                // The null-conditional comparison denies access only when a UserAccessManager
                // exists and refuses; with no manager, null == false is false and the read goes
                // ahead.
                if(operationHandle.NodeHandle.UserAccessManager?.HasAccess(transaction.Context, operationHandle.NodeHandle, UaServer.UserAccessMask.Read) == false)
                    return NormeTra.UaBase.StatusCodes.BadUserAccessDenied;

                // The continuation runs after the variable's read finishes, so this method returns
                // Good before the handler is called.
                variable.ReadAsync(null, variable.MinimumSamplingInterval).ContinueWith(task =>
                {
                    try
                    {
                        // Reading Result on a faulted task throws an AggregateException that wraps
                        // the read's failure, which is caught below.
                        var dataValue = task.Result;

                        // The index range and the encoding both modify the returned DataValue in
                        // place before it is passed to the handler.
                        if(!string.IsNullOrEmpty(settings.IndexRange))
                        {
                            DataValueUtils.ApplyIndexRange(dataValue.DataValue, settings.IndexRange);
                        }

                        if (!NormeTra.UaBase.QualifiedName.IsNull(settings.DataEncoding))
                        {
                            DataValueUtils.ApplyDataEncoding(dataValue.DataValue, settings.DataEncoding);
                        }

                        readCompleteHandler(operationHandle, transaction.CallbackData, dataValue.DataValue, false);
                    }
                    catch (AggregateException ae)
                    {
                        // The inner exception is the actual cause; the handler still gets a
                        // DataValue that carries only this status, so the transaction completes
                        // even on failure.
                        var sex = new NormeTra.UaBase.StatusException(ae.InnerException, NormeTra.UaBase.StatusCodes.BadInternalError);
                        readCompleteHandler(operationHandle, transaction.CallbackData, new NormeTra.UaBase.DataValue(sex.StatusCode), false);
                    }
                    catch (Exception e)
                    {
                        // Errors raised outside the task itself, such as from applying the index
                        // range or encoding, end here with the same status-only DataValue.
                        var sex = new NormeTra.UaBase.StatusException(e, NormeTra.UaBase.StatusCodes.BadInternalError);
                        readCompleteHandler(operationHandle, transaction.CallbackData, new NormeTra.UaBase.DataValue(sex.StatusCode), false);
                    }
                });
            }
            else
            {
                // A data encoding is meaningful only for Value, so asking for one on any other
                // attribute is rejected.
                if(!NormeTra.UaBase.QualifiedName.IsNull(settings.DataEncoding))
                    return NormeTra.UaBase.StatusCodes.BadDataEncodingInvalid;


                // Non-Value attributes need only Browse permission, not Read.
                if(operationHandle.NodeHandle.UserAccessManager?.HasAccess(transaction.Context, operationHandle.NodeHandle, UaServer.UserAccessMask.Browse) == false)
                    return NormeTra.UaBase.StatusCodes.BadUserAccessDenied;

                // other attributes are read from the node
                var dataValue = ReadAttribute(transaction.Context, operationHandle.NodeHandle, settings.NodeId, dataInfo, settings.AttributeId);
                // These attributes are served synchronously, so the handler runs before this
                // method returns.
                readCompleteHandler(operationHandle, transaction.CallbackData, dataValue, false);

                return NormeTra.UaBase.StatusCodes.Good;
            }

            // Reached only after the asynchronous Value read has been scheduled.
            return NormeTra.UaBase.StatusCodes.Good;
        }

        public override NormeTra.UaBase.StatusCode BeginSetDataMonitoringMode(UaServer.MonitoredItemOperationHandle operationHandle, NormeTra.UaBase.MonitoringMode monitoringMode, NormeTra.UaBase.MonitoringParameters parameters)
        {
            var operation = CheckTransactionHandle(operationHandle);
            // The mode change is delegated entirely to NodeManager, and its status is passed
            // straight to the handler.
            var result = NodeManager.SetDataMonitoringMode(operation.Context, operationHandle.ItemHandle, monitoringMode, parameters);

            var handler = (UaServer.SetMonitoringModeCompleteEventHandler)operation.Callback;
            handler(operationHandle, operation.CallbackData, result, false);

            return 0;
        }

        /// <summary>
        /// The callback argument receives data changes from NodeManager and is separate from the
        /// transaction's completion handler.
        /// </summary>
        public override NormeTra.UaBase.StatusCode BeginStartDataMonitoring(UaServer.NodeAttributeOperationHandle operationHandle, uint monitoredItemId, NormeTra.UaBase.MonitoredItemCreateRequest settings, UaServer.DataChangeEventHandler callback)
        {
            if(settings == null)
                throw new ArgumentNullException(nameof(settings));
            if(callback == null)
                throw new ArgumentNullException(nameof(callback));

            // The attribute to validate comes from ItemToMonitor, not from the request itself.
            var operationResult = CheckTransactionHandle(operationHandle, settings.ItemToMonitor.AttributeId, out var operation, out var dataInfo);
            if(!operationResult.IsGood()) return operationResult;

            // Variables record their data type, turned into a NodeId through the server's
            // namespace table; every other node is tagged as an Object with no data type.
            var monitoredItemHandle = new UaServer.MonitoredItemHandle(operationHandle.NodeHandle, monitoredItemId)
            {
                UserData = dataInfo is IVariableAccess variableAccess
                            ? new UaServer.NodeMetadata { NodeClass = NormeTra.UaBase.NodeClass.Variable, DataTypeId = variableAccess.GetDataType().ToNodeId(NodeManager.Server.NamespaceUris) }
                            : new UaServer.NodeMetadata { NodeClass = NormeTra.UaBase.NodeClass.Object, DataTypeId = null }
            };

            var result = NodeManager.StartDataMonitoring(operation.Context, monitoredItemHandle, settings, callback);

            var handler = (UaServer.StartDataMonitoringCompleteEventHandler)operation.Callback;
            // The new item handle goes to the handler even when the start result is Bad.
            handler(operationHandle, operation.CallbackData, monitoredItemHandle, result, false);

            return 0;
        }

        public override NormeTra.UaBase.StatusCode BeginStopDataMonitoring(UaServer.MonitoredItemOperationHandle operationHandle)
        {
            var operation = CheckTransactionHandle(operationHandle);
            // Only the item handle identifies what to stop; no node or attribute check is done.
            var result = NodeManager.StopDataMonitoring(operation.Context, operationHandle.ItemHandle);

            var handler = (UaServer.StopMonitoringCompleteEventHandler)operation.Callback;
            handler(operationHandle, operation.CallbackData, result, false);

            return 0;
        }

        public override NormeTra.UaBase.StatusCode BeginWrite(UaServer.NodeAttributeOperationHandle operationHandle, NormeTra.UaBase.WriteValue settings)
        {
            if(settings == null)
                throw new ArgumentNullException(nameof(settings));

            var operationResult = CheckTransactionHandle(operationHandle, settings.AttributeId, out var transactionHandle, out var dataInfo);

            if(!operationResult.IsGood()) return operationResult;

            var writeCompleteHandler = (UaServer.WriteCompleteEventHandler)transactionHandle.Callback;

            // This check comes before the attribute check, so writing any attribute of an object
            // node yields BadNodeIdUnknown rather than BadNotWritable.
            if(!(dataInfo is IVariableAccess variable))
                return NormeTra.UaBase.StatusCodes.BadNodeIdUnknown;

            if(settings.AttributeId != NormeTra.UaBase.Attributes.Value)
                return NormeTra.UaBase.StatusCodes.BadNotWritable;

            // verify the data value refers to the current value.
            var dataValue = settings.Value;

            // Only a bare value is accepted: a write that carries a non-zero status or any
            // SourceTimestamp, for example the current time, gets BadWriteNotSupported.
            if(dataValue.StatusCode != 0u || dataValue.SourceTimestamp != DateTime.MinValue)
                return NormeTra.UaBase.StatusCodes.BadWriteNotSupported;

            // parse and validate the index range.
            var indexRangeResult = NormeTra.UaBase.NumericRange.Validate(settings.IndexRange, out var range);

            // The range must parse, and a non-empty range requires an array value; a range such as
            // "2:4" on a scalar value is rejected.
            if(indexRangeResult.IsBad() || (!range.IsEmpty && !dataValue.WrappedValue.IsArray))
                return NormeTra.UaBase.StatusCodes.BadWriteNotSupported;

            // Permission is checked after validation, so a malformed request reports its
            // validation error even to a user without Write access.
            if(operationHandle.NodeHandle.UserAccessManager?.HasAccess(transactionHandle.Context, operationHandle.NodeHandle, UaServer.UserAccessMask.Write) == false)
                return NormeTra.UaBase.StatusCodes.BadUserAccessDenied;

            // write the value asynchronously.
            variable.WriteAsync(dataValue, range, (string)null).ContinueWith(task =>
            {
                try
                {
                    var result = task.Result;
                    writeCompleteHandler(operationHandle, transactionHandle.CallbackData, result, false);
                }
                catch (AggregateException ae)
                {
                    // A failed write is reported as a status only, and the handler is still
                    // called, so the transaction is always completed.
                    var sex = new NormeTra.UaBase.StatusException(ae.InnerException, NormeTra.UaBase.StatusCodes.BadInternalError);
                    writeCompleteHandler(operationHandle, transactionHandle.CallbackData, sex.StatusCode, false);
                }
                catch (Exception e)
                {
                    var sex = new NormeTra.UaBase.StatusException(e, NormeTra.UaBase.StatusCodes.BadInternalError);
                    writeCompleteHandler(operationHandle, transactionHandle.CallbackData, sex.StatusCode, false);
                }
            });

            // Good here means the write was scheduled; the result arrives later through the
            // handler.
            return NormeTra.UaBase.StatusCodes.Good;
        }

        /// <summary>
        /// Programming errors throw (a null handle, a handle belonging to another manager, or a
        /// missing or finished transaction), while request errors come back as a status. The
        /// transaction out value is set before the node check, and dataInfo stays null unless the
        /// node is known.
        /// </summary>
        private NormeTra.UaBase.StatusCode CheckTransactionHandle(UaServer.NodeAttributeOperationHandle operationHandle, uint attributeId, out UaServer.DataTransactionHandle dataTransactionHandle, out IDataInfo dataInfo)
        {
            dataInfo = null;
            if (operationHandle == null) throw new ArgumentNullException(nameof(operationHandle));
            if (operationHandle.IOManager != this) throw new ArgumentException("NodeAttributeOperationHandle passed to wrong IOManager", nameof(operationHandle));

            var operation = operationHandle.Transaction as UaServer.DataTransactionHandle;
            // A finished transaction is rejected so that its completion handler cannot be called a
            // second time.
            if (operation == null || operation.Done) throw new ArgumentException("Transaction for NodeAttributeOperationHandle is not valid.", nameof(operationHandle));
            dataTransactionHandle = operation;

            // Nodes that this manager serves carry their IDataInfo in UserData; anything else
            // counts as unknown.
            if (!(operationHandle.NodeHandle.UserData is IDataInfo inner))
                return NormeTra.UaBase.StatusCodes.BadNodeIdUnknown;

            dataInfo = inner;
            return NormeTra.UaBase.Attributes.IsValid(attributeId) ? 0 : NormeTra.UaBase.StatusCodes.BadAttributeIdInvalid;
        }

        /// <summary>
        /// Monitored-item operations work on an existing item handle, so only the manager and
        /// transaction checks apply and the transaction is returned directly.
        /// </summary>
        private UaServer.DataTransactionHandle CheckTransactionHandle(UaServer.MonitoredItemOperationHandle operationHandle)
        {
            if (operationHandle == null) throw new ArgumentNullException(nameof(operationHandle));
            if (operationHandle.IOManager != this) throw new ArgumentException("NodeAttributeOperationHandle passed to wrong IOManager", nameof(operationHandle));

            var operation = operationHandle.Transaction as UaServer.DataTransactionHandle;
            if (operation == null || operation.Done) throw new ArgumentException("Transaction for NodeAttributeOperationHandle is not valid.", nameof(operationHandle));
            return operation;
        }
    }
}
