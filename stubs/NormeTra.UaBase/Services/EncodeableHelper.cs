// Stand-in for the OPC UA SDK (NormeTra.UaBase): field by field comparison and deep copy of the service data types.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace NormeTra.UaBase
{
    internal static class EncodeableHelper
    {
        public static bool IsEqual(IEncodeable value1, IEncodeable value2)
        {
            if (ReferenceEquals(value1, value2))
            {
                return true;
            }

            if (value1 == null || value2 == null || value1.GetType() != value2.GetType())
            {
                return false;
            }

            foreach (FieldInfo field in GetFields(value1.GetType()))
            {
                if (!IsEqualField(field.GetValue(value1), field.GetValue(value2)))
                {
                    return false;
                }
            }

            return true;
        }

        // A null field equals a null value of its type (NodeId.Null, an empty name or text, an empty ExtensionObject).
        private static bool IsEqualField(object value1, object value2)
        {
            if (value1 == null || value2 == null)
            {
                object value = value1 ?? value2;
                return value == null || value.Equals(null) || (value is ExtensionObject extension && extension.Body == null);
            }

            return TypeUtils.IsEqual(value1, value2);
        }

        // Takes a memberwise copy and replaces every field by a copy of its value.
        public static object Clone(object copy)
        {
            foreach (FieldInfo field in GetFields(copy.GetType()))
            {
                object value = field.GetValue(copy);

                if (value is ICloneable cloneable)
                {
                    field.SetValue(copy, cloneable.Clone());
                }
                else if (value is IEncodeable encodeable)
                {
                    field.SetValue(copy, encodeable.Clone());
                }
            }

            return copy;
        }

        private static IEnumerable<FieldInfo> GetFields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }
    }
}
