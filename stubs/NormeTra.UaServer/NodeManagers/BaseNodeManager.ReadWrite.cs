// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the base node manager as IO manager (data transactions, Read/Write of in-memory, configured and model-linked variables, access checks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        public virtual StatusCode BeginDataTransaction(RequestContext context, uint totalItemCountHint, double maxAge, TimestampsToReturn timestampsToReturn, TransactionType transactionType, Delegate callback, object callbackData, out TransactionHandle handle)
        {
            handle = new DataTransactionHandle(context, transactionType, callback, callbackData)
            {
                ExpectedItemCount = totalItemCountHint,
                MaxAge = maxAge,
                TimestampsToReturn = timestampsToReturn
            };
            return StatusCodes.Good;
        }

        public virtual StatusCode BeginRead(NodeAttributeOperationHandle operationHandle, ReadValueId settings)
        {
            return Enqueue(operationHandle, settings, TransactionType.Read);
        }

        public virtual StatusCode BeginWrite(NodeAttributeOperationHandle operationHandle, WriteValue settings)
        {
            return Enqueue(operationHandle, settings, TransactionType.Write);
        }

        /// Carries out the operations collected in the transaction and answers each through the transaction's callback.
        public virtual void FinishDataTransaction(TransactionHandle transaction)
        {
            DataTransactionHandle handle = transaction as DataTransactionHandle;
            if (handle == null || handle.Done)
            {
                return;
            }

            try
            {
                switch (handle.TransactionType)
                {
                    case TransactionType.Read:
                        FinishRead(handle);
                        break;
                    case TransactionType.Write:
                        FinishWrite(handle);
                        break;
                    default:
                        FinishMonitoringTransaction(handle);
                        break;
                }
            }
            finally
            {
                handle.Done = true;
            }
        }

        /// Answers the reads of variables whose values come from outside (SetVariableConfiguration); the default serves the node's value.
        protected virtual void Read(RequestContext context, TransactionHandle transaction, IList<NodeAttributeOperationHandle> operationHandles, IList<ReadValueId> settings)
        {
            for (int ii = 0; ii < operationHandles.Count; ii++)
            {
                DataValue value = ReadAttributeValue(context, operationHandles[ii].NodeHandle, settings[ii]);
                transaction.Callback(operationHandles[ii], transaction.CallbackData, value, false);
            }
        }

        /// Writes an attribute of an in-memory node (model-linked values go to the model); null when the node manager cannot write it.
        protected virtual StatusCode? Write(RequestContext context, NodeAttributeHandle nodeHandle, string indexRange, DataValue value)
        {
            Node node = nodeHandle.BrowseHandle?.UserData as Node ?? FindInMemoryNode(nodeHandle.NodeId);
            if (node == null)
            {
                return StatusCodes.BadNodeIdUnknown;
            }

            if (nodeHandle.AttributeId != Attributes.Value)
            {
                return WriteNonValueAttribute(node, nodeHandle.AttributeId, value);
            }

            VariableNode variable = node as VariableNode;
            if (variable == null)
            {
                return StatusCodes.BadAttributeIdInvalid;
            }

            if ((variable.AccessLevel & WellKnownIds.CurrentWrite) == 0)
            {
                return StatusCodes.BadNotWritable;
            }

            if (!HasAccess(context, nodeHandle, UserAccessMask.CurrentWrite))
            {
                return StatusCodes.BadUserAccessDenied;
            }

            NumericRange range;
            StatusCode error = NumericRange.Validate(indexRange, out range);
            if (StatusCode.IsBad(error))
            {
                return error;
            }

            ModelLink link = FindModelLink(node.NodeId);
            if (link != null)
            {
                return WriteModelValue(context, link, value);
            }

            Variant newValue = value.WrappedValue;
            if (!range.IsEmpty)
            {
                object merged = ApplyWriteRange(variable.Value.Value, newValue.Value, range);
                if (merged == null)
                {
                    return StatusCodes.BadIndexRangeInvalid;
                }
                newValue = new Variant(merged, variable.Value.TypeInfo);
            }

            variable.Value = newValue;
            NotifyValueChanged(node.NodeId);
            return StatusCodes.Good;
        }

        /// Applies the client's index range and data encoding to a value read.
        protected DataValue ApplyIndexRangeAndEncoding(NodeAttributeHandle nodeHandle, DataValue value, string indexRange, QualifiedName dataEncoding)
        {
            if (value == null || StatusCode.IsBad(value.StatusCode))
            {
                return value;
            }

            if (!QualifiedName.IsNull(dataEncoding))
            {
                if (nodeHandle != null && nodeHandle.AttributeId != Attributes.Value)
                {
                    return new DataValue(StatusCodes.BadDataEncodingInvalid);
                }

                if (dataEncoding.Name != "Default Binary" && dataEncoding.Name != "Default XML")
                {
                    return new DataValue(ServerStatusCodes.BadDataEncodingUnsupported);
                }
            }

            if (String.IsNullOrEmpty(indexRange))
            {
                return value;
            }

            NumericRange range;
            StatusCode error = NumericRange.Validate(indexRange, out range);
            if (StatusCode.IsBad(error))
            {
                return new DataValue(error);
            }

            object raw = value.WrappedValue.Value;
            error = range.ApplyRange(ref raw);
            if (StatusCode.IsBad(error))
            {
                return new DataValue(error);
            }

            return new DataValue(new Variant(raw), value.SourceTimestamp) { StatusCode = value.StatusCode, ServerTimestamp = value.ServerTimestamp };
        }

        public virtual bool HasAccess(RequestContext context, BrowseHandle browseHandle)
        {
            return CheckPermissions(context, browseHandle?.UserData as Node, PermissionType.Browse);
        }

        public virtual bool HasAccess(RequestContext context, NodeAttributeHandle nodeHandle, UserAccessMask accessMasks)
        {
            Node node = nodeHandle?.BrowseHandle?.UserData as Node ?? nodeHandle?.UserData as Node;
            return CheckPermissions(context, node, (PermissionType)accessMasks);
        }

        public virtual bool HasAccess(RequestContext context, MethodHandle methodHandle)
        {
            return CheckPermissions(context, methodHandle?.BrowseHandle?.UserData as Node, PermissionType.CallMethod)
                && CheckPermissions(context, methodHandle?.UserData as Node, PermissionType.CallMethod);
        }

        public virtual bool HasAccess(RequestContext context, HistoryDataHandle nodeHandle, UserAccessMask accessMasks)
        {
            return CheckPermissions(context, nodeHandle?.UserData as Node, (PermissionType)accessMasks);
        }

        public virtual bool HasAccess(RequestContext context, HistoryEventHandle nodeHandle, UserAccessMask accessMasks)
        {
            return CheckPermissions(context, nodeHandle?.UserData as Node, (PermissionType)accessMasks);
        }

        private bool CheckPermissions(RequestContext context, Node node, PermissionType permissions)
        {
            if (context == null || context.IsDefaultServerContext || node == null)
            {
                return true;
            }

            INodeAccessInfo access = node.Permissions ?? DefaultPermissions;
            return access == null || access.HasAccess(permissions, context.ScopeIds, context.SecurityMode);
        }

        /// Reads an attribute of the node the handle refers to (values of model-linked variables come from the model).
        internal DataValue ReadAttributeValue(RequestContext context, NodeAttributeHandle nodeHandle, ReadValueId settings)
        {
            Node node = nodeHandle.BrowseHandle?.UserData as Node ?? FindInMemoryNode(nodeHandle.NodeId);
            if (node == null)
            {
                return new DataValue(StatusCodes.BadNodeIdUnknown);
            }

            DataValue value;
            if (settings.AttributeId == Attributes.Value)
            {
                if (node is VariableNode variable && (variable.AccessLevel & WellKnownIds.CurrentRead) == 0)
                {
                    return new DataValue(StatusCodes.BadNotReadable);
                }

                if (!HasAccess(context, nodeHandle, UserAccessMask.CurrentRead))
                {
                    return new DataValue(StatusCodes.BadUserAccessDenied);
                }

                ModelLink link = FindModelLink(node.NodeId);
                value = link != null ? ReadModelValue(context, link) : ReadNodeAttribute(context, node, Attributes.Value);
            }
            else
            {
                value = ReadNodeAttribute(context, node, settings.AttributeId);
            }

            if (!String.IsNullOrEmpty(settings.IndexRange) || !QualifiedName.IsNull(settings.DataEncoding))
            {
                value = ApplyIndexRangeAndEncoding(nodeHandle, value, settings.IndexRange, settings.DataEncoding);
            }

            return value;
        }

        internal DataValue ReadNodeAttribute(RequestContext context, Node node, uint attributeId)
        {
            Variant value;
            switch (attributeId)
            {
                case Attributes.NodeId: value = new Variant(node.NodeId); break;
                case Attributes.NodeClass: value = new Variant((int)node.NodeClass); break;
                case Attributes.BrowseName: value = new Variant((object)node.BrowseName); break;
                case Attributes.DisplayName: value = new Variant((object)Translate(context, node.DisplayName)); break;
                case Attributes.Description: value = new Variant((object)Translate(context, node.Description)); break;
                case Attributes.WriteMask: value = new Variant(node.WriteMask); break;
                case Attributes.UserWriteMask: value = new Variant(node.UserWriteMask); break;
                default:
                    switch (node)
                    {
                        case VariableNode variable:
                            if (!TryReadVariableAttribute(variable, attributeId, out value))
                            {
                                return new DataValue(StatusCodes.BadAttributeIdInvalid);
                            }
                            break;
                        case VariableTypeNode variableType when attributeId == Attributes.Value:
                            value = variableType.Value;
                            break;
                        case VariableTypeNode variableType when attributeId == Attributes.DataType:
                            value = new Variant(variableType.DataType);
                            break;
                        case VariableTypeNode variableType when attributeId == Attributes.ValueRank:
                            value = new Variant(variableType.ValueRank);
                            break;
                        case ObjectNode objectNode when attributeId == Attributes.EventNotifier:
                            value = new Variant(objectNode.EventNotifier);
                            break;
                        case ViewNode view when attributeId == Attributes.EventNotifier:
                            value = new Variant(view.EventNotifier);
                            break;
                        case MethodNode method when attributeId == Attributes.Executable:
                            value = new Variant(method.Executable);
                            break;
                        case MethodNode method when attributeId == Attributes.UserExecutable:
                            value = new Variant(method.UserExecutable);
                            break;
                        case TypeNode type when attributeId == 8:
                            value = new Variant(type.IsAbstract);
                            break;
                        case ReferenceTypeNode referenceType when attributeId == 9:
                            value = new Variant(referenceType.Symmetric);
                            break;
                        case ReferenceTypeNode referenceType when attributeId == 10:
                            value = new Variant((object)referenceType.InverseName);
                            break;
                        default:
                            return new DataValue(StatusCodes.BadAttributeIdInvalid);
                    }
                    break;
            }

            // This stub gives every attribute it reads the current time as both its source and its
            // server timestamp, and nothing here applies the transaction's MaxAge or
            // TimestampsToReturn. An OPC UA Read instead returns a source timestamp only for the
            // Value attribute and leaves out any timestamp the client did not ask for.
            return new DataValue(value, DateTime.UtcNow) { ServerTimestamp = DateTime.UtcNow };
        }

        private static bool TryReadVariableAttribute(VariableNode variable, uint attributeId, out Variant value)
        {
            switch (attributeId)
            {
                case Attributes.Value: value = variable.Value; return true;
                case Attributes.DataType: value = new Variant(variable.DataType); return true;
                case Attributes.ValueRank: value = new Variant(variable.ValueRank); return true;
                case Attributes.ArrayDimensions: value = variable.ArrayDimensions == null ? Variant.Null : new Variant(variable.ArrayDimensions.ToArray()); return true;
                case Attributes.AccessLevel: value = new Variant(variable.AccessLevel); return true;
                case Attributes.UserAccessLevel: value = new Variant(variable.UserAccessLevel); return true;
                case Attributes.MinimumSamplingInterval: value = new Variant(variable.MinimumSamplingInterval); return true;
                case Attributes.Historizing: value = new Variant(variable.Historizing); return true;
                case Attributes.AccessLevelEx: value = new Variant((uint)variable.AccessLevel); return true;
            }

            value = Variant.Null;
            return false;
        }

        private LocalizedText Translate(RequestContext context, LocalizedText text)
        {
            if (text == null || Server.ResourceManager == null || context?.PreferredLocales == null || String.IsNullOrEmpty(text.Key))
            {
                return text;
            }

            return Server.ResourceManager.Translate(context.PreferredLocales, text);
        }

        private StatusCode WriteNonValueAttribute(Node node, uint attributeId, DataValue value)
        {
            switch (attributeId)
            {
                case Attributes.DisplayName when (node.WriteMask & 0x40) != 0:
                    node.DisplayName = value.WrappedValue.ToLocalizedText();
                    return StatusCodes.Good;
                case Attributes.Description when (node.WriteMask & 0x20) != 0:
                    node.Description = value.WrappedValue.ToLocalizedText();
                    return StatusCodes.Good;
                default:
                    return StatusCodes.BadNotWritable;
            }
        }

        private static object ApplyWriteRange(object target, object source, NumericRange range)
        {
            IList targetList = target as IList;
            IList sourceList = source as IList;
            if (targetList == null || sourceList == null || range.Begin < 0)
            {
                return null;
            }

            int end = range.End < 0 ? range.Begin : range.End;
            if (end >= targetList.Count || sourceList.Count != end - range.Begin + 1)
            {
                return null;
            }

            Array copy = (Array)((Array)targetList).Clone();
            for (int ii = range.Begin; ii <= end; ii++)
            {
                copy.SetValue(sourceList[ii - range.Begin], ii);
            }
            return copy;
        }

        private StatusCode Enqueue(NodeAttributeOperationHandle operationHandle, object settings, TransactionType expected)
        {
            if (operationHandle == null)
            {
                throw new ArgumentNullException(nameof(operationHandle));
            }

            DataTransactionHandle transaction = operationHandle.Transaction as DataTransactionHandle;
            if (transaction == null || transaction.Done || transaction.TransactionType != expected)
            {
                throw new ArgumentException("The operation handle does not belong to an open " + expected + " transaction.", nameof(operationHandle));
            }

            lock (transaction)
            {
                transaction.NodeHandles.Add(operationHandle);
                transaction.Settings.Add(settings);
            }
            return StatusCodes.Good;
        }

        private void FinishRead(DataTransactionHandle transaction)
        {
            List<NodeAttributeOperationHandle> external = new List<NodeAttributeOperationHandle>();
            List<ReadValueId> externalSettings = new List<ReadValueId>();

            for (int ii = 0; ii < transaction.NodeHandles.Count; ii++)
            {
                NodeAttributeOperationHandle operation = transaction.NodeHandles[ii];
                ReadValueId settings = (ReadValueId)transaction.Settings[ii];
                bool configured;
                GetVariableConfiguration(operation.NodeHandle.NodeId, out configured);

                if (configured && settings.AttributeId == Attributes.Value)
                {
                    external.Add(operation);
                    externalSettings.Add(settings);
                    continue;
                }

                DataValue value;
                try
                {
                    value = ReadAttributeValue(transaction.Context, operation.NodeHandle, settings);
                }
                catch (Exception e)
                {
                    value = new DataValue(new StatusCode(e, StatusCodes.BadInternalError, e.Message));
                }

                ((ReadCompleteEventHandler)transaction.Callback)(operation, transaction.CallbackData, value, false);
            }

            if (external.Count > 0)
            {
                Read(transaction.Context, transaction, external, externalSettings);
            }
        }

        private void FinishWrite(DataTransactionHandle transaction)
        {
            WriteCompleteEventHandler callback = (WriteCompleteEventHandler)transaction.Callback;

            for (int ii = 0; ii < transaction.NodeHandles.Count; ii++)
            {
                NodeAttributeOperationHandle operation = transaction.NodeHandles[ii];
                WriteValue settings = (WriteValue)transaction.Settings[ii];
                StatusCode result;

                try
                {
                    result = Write(transaction.Context, operation.NodeHandle, settings.IndexRange, settings.Value) ?? StatusCodes.BadNotWritable;
                }
                catch (StatusException e)
                {
                    result = e.StatusCode;
                }
                catch (Exception e)
                {
                    result = new StatusCode(e, StatusCodes.BadInternalError, e.Message);
                }

                callback(operation, transaction.CallbackData, result, false);
            }
        }
    }
}
