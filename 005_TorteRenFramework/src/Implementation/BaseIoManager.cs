/*
 * Base class for the IO side of a virtual node manager: it opens data transactions and builds
 * attribute values for IDataInfo nodes, leaving reads, writes and monitoring to derived classes.
 * BeginDataTransaction packs the request's hints, callback and callback data into a
 * DataTransactionHandle. ReadAttribute is a protected helper for derived reads. It answers the
 * root folder from the provider's root ObjectNode, matched by reference identity, and answers
 * other nodes from the IDataInfo through helper classes. Attributes that do not fit the node kind
 * come back as a BadAttributeIdInvalid value rather than an exception.
 */
using System;
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;
using NormeTra.UaServer;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Implementation
{
    public abstract class BaseIoManager : IIOManager
    {
        /// <summary>
        /// Provider manager whose server namespace table is used to build qualified names and data
        /// type ids.
        /// </summary>
        protected readonly IStructureProviderManager NodeManager;
        /// <summary>
        /// Compared by reference with the node being read, to decide whether root-folder values
        /// apply.
        /// </summary>
        private readonly VirtualRootFolder rootFolder;

        protected BaseIoManager(VirtualRootFolder virtualRootFolder, IStructureProviderManager nodeManager)
        {
            rootFolder = virtualRootFolder ?? throw new ArgumentNullException(nameof(virtualRootFolder));
            this.NodeManager = nodeManager ?? throw new ArgumentNullException(nameof(nodeManager));
        }

        /// <summary>
        /// Always succeeds, storing the item count hint, max age and timestamp choice together with
        /// the callback and callbackData on the new handle.
        /// </summary>
        public virtual StatusCode BeginDataTransaction(RequestContext context, uint totalItemCountHint, double maxAge,
            TimestampsToReturn timestampsToReturn, TransactionType transactionType, Delegate callback,
            object callbackData, out TransactionHandle handle)
        {
            handle = new DataTransactionHandle(context, transactionType, callback, callbackData)
            {
                ExpectedItemCount = totalItemCountHint,
                MaxAge = maxAge,
                TimestampsToReturn = timestampsToReturn
            };

            return StatusCodes.Good;
        }

        /// <summary>
        /// Nothing is released at the end of a transaction by default.
        /// </summary>
        public virtual void FinishDataTransaction(TransactionHandle transaction)
        {
        }

        /// <summary>
        /// Errors are returned as a DataValue carrying a bad status, not thrown.
        /// </summary>
        protected DataValue ReadAttribute(RequestContext context, NodeAttributeHandle nodeAttributeHandle, NodeId nodeId, IDataInfo dataInfo,
            uint attributeId)
        {
            // Read up front, though only the root-folder branches use it.
            var rootNode = rootFolder.ObjectNode;

            switch (attributeId)
            {
                case Attributes.NodeId:
                    return new DataValue(nodeId);

                case Attributes.NodeClass:
                    return new DataValue((Int32)VirtualNodeManagerHelper.GetNodeClass(dataInfo));

                case Attributes.BrowseName:
                    {
                        // For non-root nodes, BrowseName is qualified with the requesting NodeId's
                        // namespace index.
                        return ReferenceEquals(dataInfo, rootFolder)
                                   ? new DataValue(rootNode.BrowseName)
                                   : new DataValue(VirtualNodeManagerHelper.ToQualifiedName(dataInfo, NodeManager.Server.NamespaceUris, nodeId.NamespaceIndex));
                    }

                case Attributes.DisplayName:
                    {
                        return ReferenceEquals(dataInfo, rootFolder)
                            ? new DataValue(rootNode.DisplayName)
                            : new DataValue(dataInfo.DisplayName);
                    }

                case Attributes.Description:
                    {
                        return ReferenceEquals(dataInfo, rootFolder)
                            ? new DataValue(rootNode.Description)
                            : new DataValue(VariableHelper.FormatDescription(dataInfo, null));
                    }

                case Attributes.WriteMask:
                    {
                        // Non-root nodes report a zero write mask, so none of their attributes are
                        // marked writable.
                        return ReferenceEquals(dataInfo, rootFolder)
                            ? new DataValue(new Variant(rootNode.WriteMask))
                            : new DataValue(new Variant((UInt32)0));
                    }

                case Attributes.UserWriteMask:
                    {
                        return ReferenceEquals(dataInfo, rootFolder)
                            ? new DataValue(new Variant(rootNode.UserWriteMask))
                            : new DataValue(new Variant((UInt32)0));
                    }

                case Attributes.EventNotifier:
                    {
                        // Folders other than the root, and objects, report 0. Other node kinds
                        // fall through to BadAttributeIdInvalid.
                        switch (dataInfo)
                        {
                            case IFolderInfo _:
                                return (ReferenceEquals(dataInfo, rootFolder))
                                    ? new DataValue(new Variant(rootNode.EventNotifier))
                                    : new DataValue(new Variant((byte)0));
                            case IObjectDataInfo _:
                                return new DataValue(new Variant((byte)0));
                        }

                        break;
                    }

                case Attributes.Executable:
                case Attributes.UserExecutable:
                case Attributes.DataTypeDefinition:
                case Attributes.RolePermissions:
                case Attributes.UserRolePermissions:
                case Attributes.AccessRestrictions:
                    {
                        // These attributes are answered as invalid for every node, root included.
                        return new DataValue(StatusCodes.BadAttributeIdInvalid);
                    }

                case Attributes.DataType:
                    {
                        // Each variable-only attribute from here on breaks out for non-variables
                        // and ends at the BadAttributeIdInvalid return.
                        if (dataInfo is IVariableInfo variableInfo)
                        {
                            return new DataValue(variableInfo.GetDataType().ToNodeId(NodeManager.Server.NamespaceUris));
                        }

                        break;
                    }

                case Attributes.ValueRank:
                    {
                        if (dataInfo is IVariableInfo variableInfo)
                        {
                            return new DataValue(new Variant(VariableHelper.GetValueRank(variableInfo)));
                        }

                        break;
                    }

                case Attributes.ArrayDimensions:
                    {
                        if (dataInfo is IVariableInfo variableInfo)
                        {
                            return new DataValue(new Variant(VariableHelper.GetArrayDimensions(variableInfo)));
                        }

                        break;
                    }

                case Attributes.AccessLevel:
                    {
                        if (dataInfo is IVariableInfo variableInfo)
                        {
                            return new DataValue(new Variant((Byte)variableInfo.AccessLevel));
                        }

                        break;
                    }

                case Attributes.UserAccessLevel:
                    {
                        if (dataInfo is IVariableInfo variableInfo)
                        {
                            // The variable's own levels are masked by what the user may do. For
                            // example, a variable with CurrentRead and CurrentWrite, read by a
                            // user with read access only, yields CurrentRead.
                            return new DataValue(new Variant((Byte) (variableInfo.AccessLevel & GetUserAccessLevel(context, nodeAttributeHandle))));
                        }

                        break;
                    }

                case Attributes.AccessLevelEx:
                    {
                        if (dataInfo is IVariableInfo variableInfo)
                        {
                            // Casting to Byte first keeps only the low eight bits, which are then
                            // widened to the UInt32 that AccessLevelEx uses.
                            return new DataValue(new Variant((UInt32)(Byte)variableInfo.AccessLevel));
                        }

                        break;
                    }

                case Attributes.MinimumSamplingInterval:
                    {
                        if (dataInfo is IVariableInfo variableInfo)
                        {
                            return new DataValue(GetMinimumSamplingInterval(context, nodeAttributeHandle, variableInfo));
                        }

                        break;
                    }

                case Attributes.Historizing:
                    {
                        if (dataInfo is IVariableInfo)
                        {
                            // Variables are never reported as historizing.
                            return new DataValue(new Variant(false));
                        }

                        break;
                    }
            }

            return new DataValue(StatusCodes.BadAttributeIdInvalid);
        }

        /// <summary>
        /// Without an ITelbeliaUserAccessManager, the variable's own interval is converted to
        /// milliseconds, so 500 ms gives 500.0. Otherwise that manager decides the value for this
        /// user and node.
        /// </summary>
        private static double GetMinimumSamplingInterval(RequestContext context,  NodeAttributeHandle nodeAttributeHandle,
            IVariableInfo variable)
        {
            if (!(nodeAttributeHandle.UserAccessManager is ITelbeliaUserAccessManager telbeliaUserAccessManager))
            {
                return variable.MinimumSamplingInterval.TotalMilliseconds;
            }
            return telbeliaUserAccessManager.BestAllowedSampleRate(context, nodeAttributeHandle.NodeId, variable);
        }

        /// <summary>
        /// Starts from None and adds bits for each granted permission; write permission grants
        /// value, status and timestamp writes together.
        /// </summary>
        private static AccessLevels GetUserAccessLevel(RequestContext context, NodeAttributeHandle nodeAttributeHandle)
        {
            AccessLevels accessLevel = AccessLevels.None;

            if (nodeAttributeHandle.UserAccessManager.HasAccess(context, nodeAttributeHandle, UserAccessMask.Read))
            {
                accessLevel |= AccessLevels.CurrentRead;
            }

            if (nodeAttributeHandle.UserAccessManager.HasAccess(context, nodeAttributeHandle, UserAccessMask.Write))
            {
                accessLevel |= AccessLevels.CurrentWrite | AccessLevels.StatusWrite | AccessLevels.TimestampWrite;
            }

            return accessLevel;
        }

        /// <summary>
        /// Reads, writes and monitoring are left to derived classes, which receive per-item
        /// operation handles.
        /// </summary>
        public abstract StatusCode BeginRead(NodeAttributeOperationHandle operationHandle, ReadValueId settings);

        public abstract StatusCode BeginWrite(NodeAttributeOperationHandle operationHandle, WriteValue settings);

        public abstract StatusCode BeginStartDataMonitoring(NodeAttributeOperationHandle operationHandle, uint monitoredItemId,
            MonitoredItemCreateRequest settings, DataChangeEventHandler callback);

        public abstract StatusCode BeginModifyDataMonitoring(
            MonitoredItemOperationHandle operationHandle,
            MonitoredItemModifyRequest settings);

        public abstract StatusCode BeginStopDataMonitoring(
            MonitoredItemOperationHandle operationHandle);

        public abstract StatusCode BeginSetDataMonitoringMode(
            MonitoredItemOperationHandle operationHandle,
            MonitoringMode monitoringMode,
            MonitoringParameters parameters);
    }
}
