// Stand-in for the OPC UA SDK (NormeTra.UaBase): TypeInfo (built-in type and value rank of a value) and Matrix (a multi-dimensional array value).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace NormeTra.UaBase
{
    public class TypeInfo : IFormattable
    {
        public static readonly TypeInfo Unknown = new TypeInfo();

        public static class Scalars
        {
            public static readonly TypeInfo ExtensionObject = new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.Scalar);
        }

        public TypeInfo()
        {
            BuiltInType = BuiltInType.Null;
            ValueRank = ValueRanks.Scalar;
        }

        public TypeInfo(BuiltInType builtInType) : this(builtInType, ValueRanks.Scalar)
        {
        }

        public TypeInfo(BuiltInType builtInType, int valueRank)
        {
            BuiltInType = builtInType;
            ValueRank = valueRank;
        }

        public BuiltInType BuiltInType { get; private set; }

        public int ValueRank { get; private set; }

        public static TypeInfo Construct(object value)
        {
            if (value == null)
            {
                return Unknown;
            }
            if (value is Variant)
            {
                return ((Variant)value).TypeInfo;
            }
            if (value is Matrix)
            {
                return ((Matrix)value).TypeInfo;
            }
            TypeInfo typeInfo = Construct(value.GetType());
            if (typeInfo.BuiltInType == BuiltInType.Null && value is IEnumerable && !(value is string))
            {
                // A non-generic list takes the type of its first element.
                foreach (object element in (IEnumerable)value)
                {
                    if (element != null)
                    {
                        return new TypeInfo(Construct(element.GetType()).BuiltInType, ValueRanks.OneDimension);
                    }
                }
            }
            return typeInfo;
        }

        public static TypeInfo Construct(Type systemType)
        {
            if (systemType == null)
            {
                return Unknown;
            }
            systemType = Nullable.GetUnderlyingType(systemType) ?? systemType;
            BuiltInType builtInType = GetBuiltInType(systemType);
            if (builtInType != BuiltInType.Null)
            {
                return new TypeInfo(builtInType, ValueRanks.Scalar);
            }
            if (systemType.IsArray)
            {
                int rank = systemType.GetArrayRank();
                Type elementType = systemType.GetElementType();
                // Jagged arrays (T[][]) count one more dimension per level, except byte[] which is a ByteString element.
                while (elementType.IsArray && elementType != typeof(byte[]))
                {
                    rank += elementType.GetArrayRank();
                    elementType = elementType.GetElementType();
                }
                return new TypeInfo(GetBuiltInType(elementType), rank);
            }
            if (systemType != typeof(string))
            {
                foreach (Type implemented in systemType.GetInterfaces())
                {
                    if (implemented.IsGenericType && implemented.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    {
                        Type elementType = implemented.GetGenericArguments()[0];
                        BuiltInType elementBuiltInType = GetBuiltInType(elementType);
                        if (elementBuiltInType != BuiltInType.Null)
                        {
                            return new TypeInfo(elementBuiltInType, ValueRanks.OneDimension);
                        }
                    }
                }
            }
            return Unknown;
        }

        internal static BuiltInType GetBuiltInType(Type type)
        {
            if (type == null)
            {
                return BuiltInType.Null;
            }
            if (type.IsEnum)
            {
                return BuiltInType.Enumeration;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return BuiltInType.Boolean;
                case TypeCode.SByte: return BuiltInType.SByte;
                case TypeCode.Byte: return BuiltInType.Byte;
                case TypeCode.Int16: return BuiltInType.Int16;
                case TypeCode.UInt16: return BuiltInType.UInt16;
                case TypeCode.Int32: return BuiltInType.Int32;
                case TypeCode.UInt32: return BuiltInType.UInt32;
                case TypeCode.Int64: return BuiltInType.Int64;
                case TypeCode.UInt64: return BuiltInType.UInt64;
                case TypeCode.Single: return BuiltInType.Float;
                case TypeCode.Double: return BuiltInType.Double;
                case TypeCode.String: return BuiltInType.String;
                case TypeCode.DateTime: return BuiltInType.DateTime;
            }
            if (type == typeof(Guid) || type == typeof(Uuid)) return BuiltInType.Guid;
            if (type == typeof(byte[]) || type == typeof(ByteString)) return BuiltInType.ByteString;
            if (typeof(XmlElement).IsAssignableFrom(type) || type == typeof(XmlString)) return BuiltInType.XmlElement;
            if (typeof(ExpandedNodeId).IsAssignableFrom(type)) return BuiltInType.ExpandedNodeId;
            if (typeof(NodeId).IsAssignableFrom(type)) return BuiltInType.NodeId;
            if (type == typeof(StatusCode)) return BuiltInType.StatusCode;
            if (typeof(QualifiedName).IsAssignableFrom(type)) return BuiltInType.QualifiedName;
            if (typeof(LocalizedText).IsAssignableFrom(type)) return BuiltInType.LocalizedText;
            if (typeof(ExtensionObject).IsAssignableFrom(type) || typeof(IEncodeable).IsAssignableFrom(type)) return BuiltInType.ExtensionObject;
            if (typeof(DataValue).IsAssignableFrom(type)) return BuiltInType.DataValue;
            if (type == typeof(Variant) || type == typeof(object)) return BuiltInType.Variant;
            if (typeof(DiagnosticInfo).IsAssignableFrom(type)) return BuiltInType.DiagnosticInfo;
            return BuiltInType.Null;
        }

        public override bool Equals(object obj)
        {
            TypeInfo other = obj as TypeInfo;
            return other != null && other.BuiltInType == BuiltInType && other.ValueRank == ValueRank;
        }

        public override int GetHashCode()
        {
            return ((int)BuiltInType << 8) ^ ValueRank;
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (ValueRank >= 0)
            {
                return string.Concat(BuiltInType.ToString(), "[", ValueRank == 1 ? string.Empty : new string(',', ValueRank - 1), "]");
            }
            return BuiltInType.ToString();
        }
    }

    public class Matrix : ICloneable, IFormattable
    {
        /// The elements are kept flat, row-major (last dimension fastest).
        public Matrix(Array elements, BuiltInType builtInType, params int[] dimensions)
        {
            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }
            int count = 1;
            foreach (int dimension in dimensions)
            {
                count *= dimension;
            }
            if (dimensions.Length == 0 || count != elements.Length)
            {
                throw new ArgumentException("The dimensions do not match the number of elements.", "dimensions");
            }
            if (elements.Rank > 1)
            {
                Array flat = Array.CreateInstance(elements.GetType().GetElementType(), elements.Length);
                int ii = 0;
                foreach (object element in elements)
                {
                    flat.SetValue(element, ii++);
                }
                elements = flat;
            }
            Elements = elements;
            Dimensions = dimensions;
            TypeInfo = new TypeInfo(builtInType, dimensions.Length);
        }

        public Array Elements { get; private set; }

        public int[] Dimensions { get; private set; }

        public TypeInfo TypeInfo { get; private set; }

        /// Builds the multi-dimensional array T[,...] of the element type.
        public Array ToArray()
        {
            Array array = Array.CreateInstance(Elements.GetType().GetElementType(), Dimensions);
            int[] index = new int[Dimensions.Length];
            for (int ii = 0; ii < Elements.Length; ii++)
            {
                int rest = ii;
                for (int jj = Dimensions.Length - 1; jj >= 0; jj--)
                {
                    index[jj] = rest % Dimensions[jj];
                    rest /= Dimensions[jj];
                }
                array.SetValue(Elements.GetValue(ii), index);
            }
            return array;
        }

        public override bool Equals(object obj)
        {
            Matrix other = obj as Matrix;
            if (other == null || other.TypeInfo.BuiltInType != TypeInfo.BuiltInType || other.Dimensions.Length != Dimensions.Length)
            {
                return false;
            }
            for (int ii = 0; ii < Dimensions.Length; ii++)
            {
                if (Dimensions[ii] != other.Dimensions[ii])
                {
                    return false;
                }
            }
            return TypeUtils.IsEqual(Elements, other.Elements);
        }

        public override int GetHashCode()
        {
            return Elements.Length ^ (int)TypeInfo.BuiltInType;
        }

        public object Clone()
        {
            return new Matrix((Array)TypeUtils.Clone(Elements), TypeInfo.BuiltInType, (int[])Dimensions.Clone());
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return string.Concat(TypeInfo.BuiltInType.ToString(), "[", string.Join(",", Dimensions), "]");
        }
    }
}
