/*
 * Turns data info objects into OpenUA node metadata for a virtual node manager. GetNodeClass picks
 * a node class from the interface the info implements. GetNodeMetadata uses that class to apply
 * the caller's node class filter and fills in identity fields. It then adds fields selected by the
 * mask: the type definition, and for variables the data type, value rank and array dimensions.
 * Browse names without a namespace URI take the node id's namespace index.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;
using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.Implementation
{
    internal static class VirtualNodeManagerHelper
    {
        public static NodeClass GetNodeClass(IDataInfo dataInfo)
        {
            // The first matching case wins, and an info matching none of them stays Unspecified.
            var nodeClass = NodeClass.Unspecified;
            switch (dataInfo)
            {
                case IFileDataInfo _:
                    nodeClass = NodeClass.Object;
                    break;
                case IVariableInfo _:
                    nodeClass = NodeClass.Variable;
                    break;
                case IObjectDataInfo _:
                    nodeClass = NodeClass.Object;
                    break;
                case IFolderInfo _:
                    nodeClass = NodeClass.Object;
                    break;
            }

            return nodeClass;
        }

        public static NodeMetadata GetNodeMetadata(IDataInfo dataInfo,
                                                   NodeId nodeId,
                                                   NodeId folderTypeId,
                                                   NodeClass nodeClassFilter,
                                                   NodeMetadataMask fieldsToReturn,
                                                   NamespaceTable namespaceUris)
        {
            var nodeClass = GetNodeClass(dataInfo);

            // 如果需要 但是不符合条件返回null
            if (nodeClassFilter != NodeClass.Unspecified && (nodeClassFilter & nodeClass) == 0)
                return null;

            var browseName = ToQualifiedName(dataInfo, namespaceUris, nodeId.NamespaceIndex);

            var metaData = new NodeMetadata
            {
                NodeId = nodeId,
                NodeClass = nodeClass,
                BrowseName = browseName,
                DisplayName = dataInfo.DisplayName
            };

            if ((fieldsToReturn & NodeMetadataMask.TypeDefinition) != 0)
            {
                if (nodeClass != NodeClass.Method)
                {
                    // Variables are matched before folders and objects. Any info matching none of
                    // the three, such as a file info, gets BaseObjectType.
                    metaData.TypeDefinitionId = dataInfo switch
                    {
                        IVariableInfo variableInfo => variableInfo.GetVariableType().ToNodeId(namespaceUris),
                        IFolderInfo _ => folderTypeId,
                        IObjectDataInfo objectDataInfo => objectDataInfo.Component.GetComponentType().ToNodeId(namespaceUris),
                        _ => ObjectTypeIds.BaseObjectType
                    };
                }
            }

            // For non-variables, or when DataType is not requested, the data type, value rank and
            // array dimensions are left unset.
            if (dataInfo is not IVariableInfo variableDataInfo || (fieldsToReturn & NodeMetadataMask.DataType) == 0)
                return metaData;

            metaData.DataTypeId = variableDataInfo.GetDataType().ToNodeId(namespaceUris);
            metaData.ValueRank = VariableHelper.GetValueRank(variableDataInfo);
            metaData.ArrayDimensions = VariableHelper.GetArrayDimensions(variableDataInfo);

            return metaData;
        }

        /// <summary>
        /// This extension method uses the info's own namespace URI when present, resolving it
        /// through the namespace table.
        /// </summary>
        internal static QualifiedName ToQualifiedName(this IDataInfo dataInfo, NamespaceTable namespaceUris, ushort defaultNamespaceIndex)
        {
            return string.IsNullOrEmpty(dataInfo.AbsoluteName.NamespaceUri)
                ? new QualifiedName(dataInfo.AbsoluteName.Name, defaultNamespaceIndex)
                : dataInfo.AbsoluteName.ToQualifiedName(namespaceUris);
        }
    }
}
