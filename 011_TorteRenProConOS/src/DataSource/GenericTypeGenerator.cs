/*
 * Maps IEC 61131-3 elementary type names, given as text, onto three target forms: an OPC UA
 * BuiltInType code, a CLR Type, and a GenericSimpleDataType that carries a DataTypeIds node ID.
 * All three mappings normalise the name the same way. A leading STRING or WSTRING prefix is cut
 * down to the bare keyword, the name is then matched case-insensitively, and unknown names yield
 * null. CreateGenericStructureDataType walks a PLC struct's elements and turns each into a
 * structure field through the simple-type mapping. When that fails, it resolves the name through
 * the repository as an array of a simple type and writes the array's details back into the
 * element.
 */
using System;
using System.Xml;
using TorteRen.ProConOS.Configuration;
using NormeTra.UaBase;

namespace TorteRen.ProConOS.DataSource
{
    /// <summary>
    /// Holds no state; the only side effect is that CreateGenericStructureDataType changes the
    /// elements of the struct passed to it.
    /// </summary>
    public static class GenericTypeGenerator
    {
        /// <summary>
        /// Returns the BuiltInType for a PLC type name, or null when no case matches, so callers
        /// must handle the nullable result. A null elementType throws at the first StartsWith call,
        /// before any mapping.
        /// </summary>
        public static BuiltInType? ConvertInBuiltInType(string elementType)
        {
            // The prefix test is ordinal and case-sensitive and runs before upper-casing, so
            // "STRING(80)" becomes "STRING". "string(80)" is left whole, upper-cased to
            // "STRING(80)", and falls to the default null.
            elementType = elementType.StartsWith("STRING", StringComparison.Ordinal) ? "STRING" : elementType;
            // WSTRING needs its own test because "WSTRING(10)" does not start with "STRING"; here
            // it is collapsed to "WSTRING".
            elementType = elementType.StartsWith("WSTRING", StringComparison.Ordinal) ? "WSTRING" : elementType;
            // Upper-casing after the prefix checks makes keyword matching case-insensitive, so
            // "dint" hits the DINT case.
            switch (elementType.ToUpperInvariant())
            {
                case "BOOL":
                    return BuiltInType.Boolean;
                case "BOOL8":
                    return BuiltInType.Boolean;
                case "SINT":
                    return BuiltInType.SByte;
                case "USINT":
                    return BuiltInType.Byte;
                case "CHAR":
                    return BuiltInType.Byte;
                case "BYTE":
                    return BuiltInType.Byte;
                case "INT":
                    return BuiltInType.Int16;
                case "UINT":
                    return BuiltInType.UInt16;
                case "WORD":
                    return BuiltInType.UInt16;
                case "WCHAR":
                    return BuiltInType.UInt16;
                case "DINT":
                    return BuiltInType.Int32;
                case "DWORD":
                    return BuiltInType.Int32;
                case "UDINT":
                    return BuiltInType.UInt32;
                case "LINT":
                    return BuiltInType.Int64;
                case "ULINT":
                    return BuiltInType.UInt64;
                case "LWORD":
                    return BuiltInType.UInt64;
                case "REAL":
                    return BuiltInType.Float;
                case "LREAL":
                    return BuiltInType.Double;
                case "TIME":
                    return BuiltInType.Double;
                case "STRING":
                    return BuiltInType.String;
                case "WSTRING":
                    return BuiltInType.String;
                case "DATE_AND_TIME":
                    return BuiltInType.DateTime;
                case "DATE":
                    return BuiltInType.DateTime;
                case "TIME_OF_DAY":
                    return BuiltInType.DateTime;
                case "TOD":
                    return BuiltInType.DateTime;
                // Any other name, such as a user-defined struct or array type name, returns null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Uses the same normalisation and keyword list as ConvertInBuiltInType but returns the CLR
        /// Type that holds such a value. Unknown names give null rather than an exception.
        /// </summary>
        public static Type ConvertType(string elementType)
        {
            // Same ordinal prefix collapse as in ConvertInBuiltInType, so sized strings such as
            // "STRING(32)" resolve to string.
            elementType = elementType.StartsWith("STRING", StringComparison.Ordinal) ? "STRING" : elementType;
            elementType = elementType.StartsWith("WSTRING", StringComparison.Ordinal) ? "WSTRING" : elementType;
            switch (elementType.ToUpperInvariant())
            {
                case "BOOL":
                    return typeof(bool);
                case "BOOL8":
                    return typeof(bool);
                case "SINT":
                    return typeof(sbyte);
                case "USINT":
                    return typeof(byte);
                case "CHAR":
                    return typeof(byte);
                case "BYTE":
                    return typeof(byte);
                case "INT":
                    return typeof(short);
                case "UINT":
                    return typeof(ushort);
                case "WORD":
                    return typeof(ushort);
                case "WCHAR":
                    return typeof(ushort);
                case "DINT":
                    return typeof(int);
                case "DWORD":
                    return typeof(int);
                case "UDINT":
                    return typeof(uint);
                case "LINT":
                    return typeof(long);
                case "ULINT":
                    return typeof(ulong);
                case "LWORD":
                    return typeof(ulong);
                case "REAL":
                    return typeof(float);
                case "TIME":
                    return typeof(float);
                case "LREAL":
                    return typeof(double);
                case "STRING":
                    return typeof(string);
                case "WSTRING":
                    return typeof(string);
                case "DATE_AND_TIME":
                    return typeof(DateTime);
                case "DATE":
                    return typeof(DateTime);
                case "TIME_OF_DAY":
                    return typeof(DateTime);
                case "TOD":
                    return typeof(DateTime);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds an OPC UA structure description named after the PLC struct, adding one field per
        /// element whose type resolves, in element order. Elements that resolve to neither a simple
        /// type nor an array of one are dropped without error, so the result can have fewer fields
        /// than plcType.Elements, or none.
        /// </summary>
        public static GenericStructureDataType CreateGenericStructureDataType(PlcTypeRepository repository, PlcStructType plcType)
        {
            var structType = new GenericStructureDataType { Name = new XmlQualifiedName(plcType.Name) };

            foreach (var element in plcType.Elements)
            {
                // The element name, not its type name, becomes the qualified name of the field's
                // type description.
                var type = ConvertToGenericSimpleType(element.Type, element.Name);
                if (type != null)
                {
                    // ValueRank -1 marks the field as a scalar in OPC UA terms.
                    structType.Add(
                        new GenericStructureDataTypeField
                        {
                            Name = element.Name,
                            TypeDescription = type,
                            ValueRank = -1
                        });
                    continue;
                }

                // A non-simple type name is looked up in the repository. When the lookup result is
                // not a PlcArrayType, for example a struct, the as-cast gives null and the element
                // is skipped.
                var arrayType = repository.GetByName(element.Type) as PlcArrayType;
                if (arrayType == null)
                {
                    continue;
                }

                // Only arrays whose element type is itself a simple keyword are used. An array of
                // structs or of another array type yields null here and is skipped.
                type = ConvertToGenericSimpleType(arrayType.DataType, element.Name);
                if (type == null)
                {
                    continue;
                }

                // ValueRank 1 marks a one-dimensional array; the field itself records neither
                // length nor start index.
                structType.Add(
                    new GenericStructureDataTypeField
                    {
                        Name = element.Name,
                        TypeDescription = type,
                        ValueRank = 1
                    });
                // Rewrites the element in place so later code sees the array's element type,
                // length and start index. For example, an element typed by an array of 10 INT
                // starting at 1 becomes Type "INT" with ArrayLength 10 and StartIndex 1. After
                // this, a second call on the same struct finds "INT" as a simple type and adds the
                // field as a scalar with ValueRank -1.
                element.Type = arrayType.DataType;
                element.ArrayLength = arrayType.ArrayLength;
                element.StartIndex = arrayType.StartIndex;
            }

            return structType;
        }

        /// <summary>
        /// Pairs each supported keyword with both a DataTypeIds node ID and the matching
        /// BuiltInType. The keyword list is repeated in three switches, so a keyword added to one
        /// is not known to the others.
        /// </summary>
        private static GenericSimpleDataType ConvertToGenericSimpleType(string elementType, string name)
        {
            // Normalises sized strings exactly as the public mappings do, so a struct field
            // declared as "STRING(80)" becomes a String field.
            elementType = elementType.StartsWith("STRING", StringComparison.Ordinal) ? "STRING" : elementType;
            elementType = elementType.StartsWith("WSTRING", StringComparison.Ordinal) ? "WSTRING" : elementType;
            // Built once before the switch and shared by every case; the qualified name has an
            // empty namespace.
            var qname = new XmlQualifiedName(name);
            switch (elementType.ToUpperInvariant())
            {
                case "BOOL":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Boolean, BuiltInType = BuiltInType.Boolean, Name = qname };
                case "BOOL8":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Boolean, BuiltInType = BuiltInType.Boolean, Name = qname };
                case "SINT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.SByte, BuiltInType = BuiltInType.SByte, Name = qname };
                case "USINT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Byte, BuiltInType = BuiltInType.Byte, Name = qname };
                case "CHAR":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Byte, BuiltInType = BuiltInType.Byte, Name = qname };
                case "BYTE":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Byte, BuiltInType = BuiltInType.Byte, Name = qname };
                case "INT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Int16, BuiltInType = BuiltInType.Int16, Name = qname };
                case "UINT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.UInt16, BuiltInType = BuiltInType.UInt16, Name = qname };
                case "WORD":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.UInt16, BuiltInType = BuiltInType.UInt16, Name = qname };
                case "WCHAR":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.UInt16, BuiltInType = BuiltInType.UInt16, Name = qname };
                case "DINT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Int32, BuiltInType = BuiltInType.Int32, Name = qname };
                case "DWORD":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Int32, BuiltInType = BuiltInType.Int32, Name = qname };
                case "UDINT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.UInt32, BuiltInType = BuiltInType.UInt32, Name = qname };
                case "LINT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Int64, BuiltInType = BuiltInType.Int64, Name = qname };
                case "ULINT":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.UInt64, BuiltInType = BuiltInType.UInt64, Name = qname };
                case "LWORD":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.UInt64, BuiltInType = BuiltInType.UInt64, Name = qname };
                case "REAL":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Float, BuiltInType = BuiltInType.Float, Name = qname };
                case "LREAL":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Double, BuiltInType = BuiltInType.Double, Name = qname };
                case "TIME":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.Double, BuiltInType = BuiltInType.Double, Name = qname };
                case "STRING":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.String, BuiltInType = BuiltInType.String, Name = qname };
                case "WSTRING":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.String, BuiltInType = BuiltInType.String, Name = qname };
                case "DATE_AND_TIME":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.DateTime, BuiltInType = BuiltInType.DateTime, Name = qname };
                case "DATE":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.DateTime, BuiltInType = BuiltInType.DateTime, Name = qname };
                case "TIME_OF_DAY":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.DateTime, BuiltInType = BuiltInType.DateTime, Name = qname };
                case "TOD":
                    return new GenericSimpleDataType { DataTypeId = DataTypeIds.DateTime, BuiltInType = BuiltInType.DateTime, Name = qname };
                // Null here tells CreateGenericStructureDataType that the name is not simple,
                // which sends it to the repository lookup for an array type.
                default:
                    return null;
            }
        }
    }
}
