/*
 * Extension helpers that derive OPC UA node attributes from data source metadata and .NET types.
 * They cover descriptions, array dimensions, value ranks, data type ids, variable type ids and
 * reference types. The type mappings are chains of exact equality checks with a generic fallback
 * at the end. PropertyType, the variable type chosen for EUInformation, is also the one type
 * definition that GetVariableReferenceTypeId turns into HasProperty.
 */
using System;
using System.Collections;
using TorteRen.Framework.DataInfo;
using NormeTra.UaBase;

namespace TorteRen.Framework.Implementation
{
    public static class VariableHelper
    {
        public static LocalizedText FormatDescription(this IDataInfo dataInfo, LocalizedText description)
        {
            // Only a null argument is replaced by the data info's description. A non-null
            // description with empty text skips straight to the address fallback.
            if (description == null)
            {
                description = dataInfo.Description;
            }

            if (description != null && !LocalizedText.IsNullOrEmpty(description.Text))
            {
                return description;
            }

            // The string is converted implicitly to LocalizedText.
            return $"Data Source: {dataInfo.Address.DisplayName}";
        }

        public static UInt32Collection GetArrayDimensions(this IVariableInfo variableInfo)
        {
            // Scalars get an empty collection rather than null.
            if (variableInfo.Dimensions.Length == 0)
            {
                return new UInt32Collection();
            }

            return new UInt32Collection(variableInfo.Dimensions);
        }

        public static ExpandedNodeId GetDataTypeId(this Type dataType)
        {
            if (dataType == null)
            {
                throw new ArgumentNullException(nameof(dataType));
            }

            var localType = dataType;
            // Only one array level is stripped: int[] maps like int, while int[][] is looked up as
            // int[].
            if (localType.IsArray && localType.HasElementType)
            {
                localType = localType.GetElementType();
            }

            if (localType == typeof(ThreeDFrame))
            {
                return DataTypeIds.ThreeDFrame;
            }

            if (localType == typeof(ThreeDVector))
            {
                return DataTypeIds.ThreeDVector;
            }

            if (localType == typeof(ThreeDCartesianCoordinates))
            {
                return DataTypeIds.ThreeDCartesianCoordinates;
            }

            if (localType == typeof(ThreeDOrientation))
            {
                return DataTypeIds.ThreeDOrientation;
            }

            // A BitArray is exposed as ByteString, and TimeSpan as the DurationString data type.
            if (localType == typeof(BitArray))
            {
                return DataTypeIds.ByteString;
            }

            if (localType == typeof(TimeSpan))
            {
                return DataTypeIds.DurationString;
            }

            if (localType == typeof(GenericEncodeableObject))
            {
                return DataTypeIds.Structure;
            }

            if (localType == typeof(ComplexObject))
            {
                return DataTypeIds.Structure;
            }

            // Any other encodeable type is instantiated through its parameterless constructor just
            // to read its TypeId. Activator.CreateInstance throws if no such constructor exists.
            if (localType != null && typeof(IEncodeable).IsAssignableFrom(localType))
            {
                return ((IEncodeable)Activator.CreateInstance(localType)).TypeId;
            }

            // Everything else is resolved by TypeUtils; BaseDataType is returned only when no
            // element type could be determined.
            return localType == null ? DataTypeIds.BaseDataType : TypeUtils.GetDataTypeId(localType);
        }

        /// <summary>
        /// Maps a data type node id to a matching variable type. EUInformation becomes a property,
        /// and anything unlisted becomes BaseDataVariableType.
        /// </summary>
        public static ExpandedNodeId GetKnownVariableTypeId(this NodeId dataTypeNodeId)
        {
            if (dataTypeNodeId == DataTypeIds.BuildInfo)
            {
                return VariableTypeIds.BuildInfoType;
            }

            if (dataTypeNodeId == DataTypeIds.ThreeDCartesianCoordinates)
            {
                return VariableTypeIds.ThreeDCartesianCoordinatesType;
            }

            if (dataTypeNodeId == DataTypeIds.ThreeDVector)
            {
                return VariableTypeIds.ThreeDVectorType;
            }

            if (dataTypeNodeId == DataTypeIds.ThreeDOrientation)
            {
                return VariableTypeIds.ThreeDOrientationType;
            }

            if (dataTypeNodeId == DataTypeIds.ThreeDFrame)
            {
                return VariableTypeIds.ThreeDFrameType;
            }

            if (dataTypeNodeId == DataTypeIds.EUInformation)
            {
                return VariableTypeIds.PropertyType;
            }

            if (dataTypeNodeId == DataTypeIds.RationalNumber)
            {
                return VariableTypeIds.RationalNumberType;
            }

            return VariableTypeIds.BaseDataVariableType;
        }

        /// <summary>
        /// Type-based twin of the NodeId overload. It compares exact types and strips no array, so
        /// typeof(ThreeDVector[]) falls through to BaseDataVariableType.
        /// </summary>
        public static ExpandedNodeId GetKnownVariableTypeId(this Type dataType)
        {
            if (dataType == typeof(BuildInfo))
            {
                return VariableTypeIds.BuildInfoType;
            }

            if (dataType == typeof(ThreeDCartesianCoordinates))
            {
                return VariableTypeIds.ThreeDCartesianCoordinatesType;
            }

            if (dataType == typeof(ThreeDVector))
            {
                return VariableTypeIds.ThreeDVectorType;
            }

            if (dataType == typeof(ThreeDOrientation))
            {
                return VariableTypeIds.ThreeDOrientationType;
            }

            if (dataType == typeof(ThreeDFrame))
            {
                return VariableTypeIds.ThreeDFrameType;
            }

            if (dataType == typeof(EUInformation))
            {
                return VariableTypeIds.PropertyType;
            }

            if (dataType == typeof(RationalNumber))
            {
                return VariableTypeIds.RationalNumberType;
            }

            return VariableTypeIds.BaseDataVariableType;
        }

        public static QualifiedName GetParameterSetName(this IFrameworkNodeManager nodeManager)
        {
            // ParameterSet is defined in the DI companion namespace. Its index is resolved against
            // the server's namespace table, so the result depends on that table's order.
            var parameterSetQualifiedNameName = new AbsoluteName("ParameterSet", "http://opcfoundation.org/UA/DI/");
            return parameterSetQualifiedNameName.ToQualifiedName(nodeManager.Server.NamespaceUris);
        }

        /// <summary>
        /// Returns the number of dimensions for arrays, for example dimensions {3, 4} give rank 2;
        /// no dimensions give the scalar rank.
        /// </summary>
        public static int GetValueRank(this IVariableInfo variableInfo)
        {
            if (variableInfo.Dimensions.Length == 0)
            {
                return ValueRanks.Scalar;
            }

            return variableInfo.Dimensions.Length;
        }

        public static NodeId GetVariableReferenceTypeId(this VariableNode variableNode)
        {
            return GetVariableReferenceTypeId(variableNode.TypeDefinitionId);
        }

        /// <summary>
        /// Only PropertyType variables are linked with HasProperty; every other type definition
        /// uses HasComponent.
        /// </summary>
        public static NodeId GetVariableReferenceTypeId(this NodeId typeDefinition)
        {
            if (typeDefinition == VariableTypeIds.PropertyType)
            {
                return ReferenceTypeIds.HasProperty;
            }

            return ReferenceTypeIds.HasComponent;
        }
    }
}
