// Stand-in for the OPC UA SDK (NormeTra.UaBase): Variant, a value of one of the built-in types (scalar, array or matrix) with its TypeInfo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace NormeTra.UaBase
{
    public struct Variant : ICloneable, IFormattable
    {
        private object m_value;
        private TypeInfo m_typeInfo;

        public static readonly Variant Null = new Variant();

        public Variant(object value) : this(value, (TypeInfo)null)
        {
        }

        /// Keeps the given type information; without it the type is worked out from the value.
        public Variant(object value, TypeInfo typeInfo)
        {
            if (value is Variant)
            {
                Variant inner = (Variant)value;
                value = inner.m_value;
                typeInfo = typeInfo ?? inner.m_typeInfo;
            }
            value = Normalize(value);
            m_value = value;
            m_typeInfo = typeInfo ?? TypeInfo.Construct(value);
        }

        public Variant(bool value) : this((object)value) { }
        public Variant(sbyte value) : this((object)value) { }
        public Variant(byte value) : this((object)value) { }
        public Variant(short value) : this((object)value) { }
        public Variant(ushort value) : this((object)value) { }
        public Variant(int value) : this((object)value) { }
        public Variant(uint value) : this((object)value) { }
        public Variant(long value) : this((object)value) { }
        public Variant(ulong value) : this((object)value) { }
        public Variant(float value) : this((object)value) { }
        public Variant(double value) : this((object)value) { }
        public Variant(string value) : this((object)value) { }
        public Variant(DateTime value) : this((object)value) { }
        public Variant(byte[] value) : this((object)value) { }
        public Variant(NodeId value) : this((object)value) { }
        public Variant(StatusCode value) : this((object)value) { }
        public Variant(IEncodeable value) : this((object)value) { }
        public Variant(bool[] value) : this((object)value) { }
        public Variant(string[] value) : this((object)value) { }
        public Variant(DateTime[] value) : this((object)value) { }
        public Variant(byte[][] value) : this((object)value) { }
        public Variant(IList<string> value) : this((object)value) { }
        public Variant(IEnumerable<byte> value) : this((object)value) { }
        public Variant(IEnumerable<uint> value) : this((object)value) { }
        public Variant(IEnumerable<IEncodeable> value) : this((object)value) { }

        /// Encodeables are held inside ExtensionObjects, lists as arrays and multi-dimensional arrays as a Matrix.
        private static object Normalize(object value)
        {
            if (value == null || value is ExtensionObject || value is Matrix)
            {
                return value;
            }
            IEncodeable encodeable = value as IEncodeable;
            if (encodeable != null)
            {
                return new ExtensionObject(encodeable);
            }
            if (value is ByteString)
            {
                return (byte[])(ByteString)value;
            }
            Array array = value as Array;
            if (array != null)
            {
                if (array.Rank > 1)
                {
                    int[] dimensions = new int[array.Rank];
                    for (int ii = 0; ii < array.Rank; ii++)
                    {
                        dimensions[ii] = array.GetLength(ii);
                    }
                    return new Matrix(array, TypeInfo.Construct(array.GetType().GetElementType()).BuiltInType, dimensions);
                }
                Type elementType = array.GetType().GetElementType();
                if (typeof(IEncodeable).IsAssignableFrom(elementType))
                {
                    ExtensionObject[] extensions = new ExtensionObject[array.Length];
                    for (int ii = 0; ii < array.Length; ii++)
                    {
                        extensions[ii] = new ExtensionObject((IEncodeable)array.GetValue(ii));
                    }
                    return extensions;
                }
                return value;
            }
            if (value is string || value is IEncodeable)
            {
                return value;
            }
            IEnumerable enumerable = value as IEnumerable;
            if (enumerable != null && !(value is System.Xml.XmlNode))
            {
                TypeInfo typeInfo = TypeInfo.Construct(value.GetType());
                Type elementType = typeInfo.BuiltInType == BuiltInType.ExtensionObject ? typeof(ExtensionObject) : TypeUtils.GetSystemType(typeInfo.BuiltInType, ValueRanks.Scalar);
                if (elementType == null)
                {
                    return value;
                }
                List<object> items = new List<object>();
                foreach (object item in enumerable)
                {
                    items.Add(item is IEncodeable ? new ExtensionObject((IEncodeable)item) : item);
                }
                Array copy = Array.CreateInstance(elementType, items.Count);
                for (int ii = 0; ii < items.Count; ii++)
                {
                    copy.SetValue(items[ii], ii);
                }
                return copy;
            }
            return value;
        }

        public object Value
        {
            get { return m_value; }
        }

        public TypeInfo TypeInfo
        {
            get { return m_typeInfo ?? TypeInfo.Unknown; }
        }

        public BuiltInType DataType
        {
            get { return TypeInfo.BuiltInType; }
        }

        public int ValueRank
        {
            get { return TypeInfo.ValueRank; }
        }

        public bool IsNull
        {
            get { return m_value == null; }
        }

        public bool IsArray
        {
            get { return m_value != null && TypeInfo.ValueRank >= 0; }
        }

        public bool IsMatrix
        {
            get { return m_value is Matrix; }
        }

        /// Number of elements of an array or matrix; -1 for a scalar or null value.
        public int ArrayLength
        {
            get
            {
                Matrix matrix = m_value as Matrix;
                if (matrix != null)
                {
                    return matrix.Elements.Length;
                }
                Array array = m_value as Array;
                if (array != null && IsArray)
                {
                    return array.Length;
                }
                return -1;
            }
        }

        public int[] Dimensions
        {
            get
            {
                Matrix matrix = m_value as Matrix;
                if (matrix != null)
                {
                    return matrix.Dimensions;
                }
                if (IsArray && m_value is Array)
                {
                    return new int[] { ((Array)m_value).Length };
                }
                return new int[0];
            }
        }

        /// Stores the bytes as an array of Byte (a byte[] given to the constructor is a ByteString).
        public void setByteArray(byte[] value)
        {
            m_value = value;
            m_typeInfo = new TypeInfo(BuiltInType.Byte, ValueRanks.OneDimension);
        }

        public T GetValue<T>(T defaultValue)
        {
            if (m_value == null)
            {
                return defaultValue;
            }
            if (m_value is T)
            {
                return (T)m_value;
            }
            ExtensionObject extension = m_value as ExtensionObject;
            if (extension != null && extension.Body is T)
            {
                return (T)extension.Body;
            }
            try
            {
                if (typeof(T).IsArray && (m_value is Array || m_value is Matrix))
                {
                    // Element by element, so an ExtensionObject[] gives the array of its bodies.
                    Array elements = m_value is Matrix ? ((Matrix)m_value).Elements : (Array)m_value;
                    Type elementType = typeof(T).GetElementType();
                    Array array = Array.CreateInstance(elementType, elements.Length);
                    for (int ii = 0; ii < elements.Length; ii++)
                    {
                        array.SetValue(TypeUtils.Convert(elements.GetValue(ii), elementType), ii);
                    }
                    return (T)(object)array;
                }
                object converted = TypeUtils.Convert(m_value, typeof(T));
                if (converted is T)
                {
                    return (T)converted;
                }
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        public Variant ConvertTo(BuiltInType builtInType)
        {
            if (IsNull)
            {
                return Null;
            }
            return TypeUtils.Cast(m_value, TypeInfo, builtInType);
        }

        private T ConvertScalar<T>()
        {
            if (m_value is T)
            {
                return (T)m_value;
            }
            return (T)TypeUtils.Convert(m_value, typeof(T));
        }

        private T[] ConvertArray<T>()
        {
            if (m_value == null)
            {
                return null;
            }
            if (m_value is T[])
            {
                return (T[])m_value;
            }
            IEnumerable elements = m_value is Matrix ? ((Matrix)m_value).Elements : m_value as IEnumerable;
            if (elements == null || m_value is string)
            {
                throw new InvalidCastException(string.Concat("Cannot convert a scalar ", DataType.ToString(), " to an array of ", typeof(T).Name, "."));
            }
            List<T> list = new List<T>();
            foreach (object element in elements)
            {
                list.Add(element is T ? (T)element : (T)TypeUtils.Convert(element, typeof(T)));
            }
            return list.ToArray();
        }

        public bool ToBoolean() { return ConvertScalar<bool>(); }
        public sbyte ToSByte() { return ConvertScalar<sbyte>(); }
        public byte ToByte() { return ConvertScalar<byte>(); }
        public short ToInt16() { return ConvertScalar<short>(); }
        public ushort ToUInt16() { return ConvertScalar<ushort>(); }
        public int ToInt32() { return ConvertScalar<int>(); }
        public uint ToUInt32() { return ConvertScalar<uint>(); }
        public long ToInt64() { return ConvertScalar<long>(); }
        public ulong ToUInt64() { return ConvertScalar<ulong>(); }
        public float ToFloat() { return ConvertScalar<float>(); }
        public double ToDouble() { return ConvertScalar<double>(); }
        public byte[] ToByteString() { return m_value == null ? null : ConvertScalar<byte[]>(); }
        public NodeId ToNodeId() { return m_value == null ? null : ConvertScalar<NodeId>(); }
        public LocalizedText ToLocalizedText() { return m_value == null ? null : ConvertScalar<LocalizedText>(); }
        public ExtensionObject ToExtensionObject() { return m_value == null ? null : ConvertScalar<ExtensionObject>(); }

        public bool[] ToBooleanArray() { return ConvertArray<bool>(); }
        public sbyte[] ToSByteArray() { return ConvertArray<sbyte>(); }
        public byte[] ToByteArray() { return ConvertArray<byte>(); }
        public short[] ToInt16Array() { return ConvertArray<short>(); }
        public ushort[] ToUInt16Array() { return ConvertArray<ushort>(); }
        public int[] ToInt32Array() { return ConvertArray<int>(); }
        public uint[] ToUInt32Array() { return ConvertArray<uint>(); }
        public long[] ToInt64Array() { return ConvertArray<long>(); }
        public ulong[] ToUInt64Array() { return ConvertArray<ulong>(); }
        public float[] ToFloatArray() { return ConvertArray<float>(); }
        public double[] ToDoubleArray() { return ConvertArray<double>(); }
        public string[] ToStringArray() { return ConvertArray<string>(); }
        public byte[][] ToByteStringArray() { return ConvertArray<byte[]>(); }
        public ExtensionObject[] ToExtensionObjectArray() { return ConvertArray<ExtensionObject>(); }

        /// Each element of an array or matrix as a scalar Variant; a scalar gives one element, null gives none.
        public Variant[] ToVariantArray()
        {
            if (m_value == null)
            {
                return new Variant[0];
            }
            if (m_value is Variant[])
            {
                return (Variant[])m_value;
            }
            Array elements = m_value is Matrix ? ((Matrix)m_value).Elements : (IsArray ? m_value as Array : null);
            if (elements == null)
            {
                return new Variant[] { this };
            }
            TypeInfo elementType = new TypeInfo(DataType, ValueRanks.Scalar);
            Variant[] result = new Variant[elements.Length];
            for (int ii = 0; ii < elements.Length; ii++)
            {
                object element = elements.GetValue(ii);
                result[ii] = element is Variant ? (Variant)element : new Variant(element, element == null || DataType == BuiltInType.Variant ? null : elementType);
            }
            return result;
        }

        public object Clone()
        {
            Variant clone = new Variant();
            clone.m_value = TypeUtils.Clone(m_value);
            clone.m_typeInfo = m_typeInfo;
            return clone;
        }

        public static bool Equals(Variant value1, Variant value2)
        {
            return TypeUtils.IsEqual(value1.m_value, value2.m_value);
        }

        public override bool Equals(object obj)
        {
            if (obj is Variant)
            {
                return Equals(this, (Variant)obj);
            }
            return TypeUtils.IsEqual(m_value, obj);
        }

        public override int GetHashCode()
        {
            if (m_value is Array || m_value is Matrix)
            {
                return ArrayLength;
            }
            return m_value == null ? 0 : m_value.GetHashCode();
        }

        public static bool operator ==(Variant value1, Variant value2)
        {
            return Equals(value1, value2);
        }

        public static bool operator !=(Variant value1, Variant value2)
        {
            return !Equals(value1, value2);
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return TypeUtils.Format(formatProvider ?? CultureInfo.InvariantCulture, m_value);
        }

        public static implicit operator Variant(bool value) { return new Variant(value); }
        public static implicit operator Variant(sbyte value) { return new Variant(value); }
        public static implicit operator Variant(byte value) { return new Variant(value); }
        public static implicit operator Variant(short value) { return new Variant(value); }
        public static implicit operator Variant(ushort value) { return new Variant(value); }
        public static implicit operator Variant(int value) { return new Variant(value); }
        public static implicit operator Variant(uint value) { return new Variant(value); }
        public static implicit operator Variant(long value) { return new Variant(value); }
        public static implicit operator Variant(ulong value) { return new Variant(value); }
        public static implicit operator Variant(float value) { return new Variant(value); }
        public static implicit operator Variant(double value) { return new Variant(value); }
        public static implicit operator Variant(string value) { return new Variant(value); }
        public static implicit operator Variant(DateTime value) { return new Variant(value); }
        public static implicit operator Variant(StatusCode value) { return new Variant(value); }
        public static implicit operator Variant(Uuid value) { return new Variant((object)value); }
        public static implicit operator Variant(XmlString value) { return new Variant((object)value); }
        public static implicit operator Variant(NodeId value) { return new Variant(value); }
        public static implicit operator Variant(ExpandedNodeId value) { return new Variant((object)value); }
        public static implicit operator Variant(QualifiedName value) { return new Variant((object)value); }
        public static implicit operator Variant(LocalizedText value) { return new Variant((object)value); }
        public static implicit operator Variant(byte[] value) { return new Variant(value); }
        public static implicit operator Variant(bool[] value) { return new Variant(value); }
        public static implicit operator Variant(string[] value) { return new Variant(value); }
        public static implicit operator Variant(Variant[] value) { return new Variant((object)value, new TypeInfo(BuiltInType.Variant, ValueRanks.OneDimension)); }
        public static implicit operator Variant(ExtensionObject value) { return new Variant((object)value); }
    }
}
