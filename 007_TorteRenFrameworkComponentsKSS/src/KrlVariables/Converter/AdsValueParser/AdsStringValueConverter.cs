/*
 * Converts values between the raw text used on the ADS connection and OPC UA DataValues for KRL
 * variables, in both directions. On read, ConvertToDataValue parses the raw text with the parser
 * factory, then shapes the result by the variable's generic data type. On write, ConvertToString
 * turns a scalar, a flat array or a matrix into one string per element through
 * ConvertScalarToString. For structure members, the dotted element name is walked with
 * GetFieldDataType, GetFieldType and GetFieldNameFromElementName to find the member's type or its
 * declared string length. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using NormeTra.UaBase;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using Landalia.UaLandaliaRobotics;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TypeInfo = NormeTra.UaBase.TypeInfo;

namespace TorteRen.Framework.Components.KSS.KrlVariables.Converter.AdsValueParser
{
    /// <summary>
    /// Converts ADS string to opc values and opc values to ADS string.
    /// </summary>
    public class AdsStringValueConverter : IValueConverter<KrlVariableSourceProfile>
    {

        #region read

        /// <summary>
        /// Create an OPC value from the source using the type info
        /// </summary>
        public DataValue ConvertToDataValue(IVariableInfo variableInfo, string rawValue)
        {
            // Both directions accept only KrlVariableDataInfo, because the type definition, array
            // flag and dimensions come from it.
            var krlInfo = variableInfo as KrlVariableDataInfo;
            if (krlInfo == null)
            {
                throw new ArgumentException("Only krl variables can be converted!", nameof(variableInfo));
            }

            var dataType = krlInfo.TypeDefinition;

            KrlValue krlValue;
            DataValue value;

            if (!krlInfo.IsArray)
            {
                // Scalars are parsed once, and the switch below only decides how the parsed
                // Variant is wrapped; a null parsed value becomes Variant.Null.
                krlValue = KrlDataListParserFactory.ParseAdsScalarValue(rawValue, krlInfo);
                switch (dataType.GenericDataType)
                {
                    case GenericEnumeratedDataType _:
                        // Enumerated types are turned from the parsed text into an
                        // Enumeration-typed Variant by the local GetEnumVariant, which reads the
                        // same krlValue assigned above.
                        value = new DataValue(GetEnumVariant());
                        break;
                    case GenericSimpleDataType simple:
                        var simpleValue = krlValue.Value ?? Variant.Null;
                        switch (simple.BuiltInType)
                        {
                            case BuiltInType.Boolean:
                            case BuiltInType.Int32:
                            case BuiltInType.Float:
                            case BuiltInType.Double:
                            case BuiltInType.String:
                            case BuiltInType.ExtensionObject:
                                value = new DataValue(simpleValue);
                                break;
                            case BuiltInType.ByteString:
                                // A ByteString declaration whose raw value parsed as Int32 is
                                // bit-reversed before it is wrapped, and any other parsed type is
                                // passed through unchanged.
                                value = simpleValue.DataType == BuiltInType.Int32 ?
                                    new DataValue(new Variant(KrlStringConverter.BitReverse(simpleValue.ToInt32()))) :
                                    new DataValue(simpleValue);
                                break;
                            case BuiltInType.Enumeration:
                                value = new DataValue(GetEnumVariant());
                                break;
                            default:
                                // Any simple built-in type not listed above, such as Byte, is
                                // rejected on read.
                                throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case GenericStructureDataType _:
                        value = new DataValue(krlValue.Value ?? Variant.Null);
                        break;
                    default:
                        value = new DataValue(krlValue.Value ?? Variant.Null);
                        break;
                }
            }
            else // IsArray:
            {
                // A boolean array may arrive as one bit string starting with 'B; the length check
                // requires at least 'B, one character and the closing character.
                if (dataType.GenericDataType is GenericSimpleDataType genericSimpleDataType 
                     && genericSimpleDataType.BuiltInType == BuiltInType.Boolean
                     && rawValue.Length > 3
                     && rawValue.StartsWith("'B"))
                {
                    var bits = KrlStringConverter.ConvertBitStringToBoolArray(rawValue);
                    // The target array is sized by the first declared dimension, so the result
                    // always has the declared length whatever the bit count. For example, with a
                    // declared size of 8 and five parsed bits, the last three entries stay false.
                    var boolArray = new bool[krlInfo.Dimensions[0]];
                    bits.CopyTo(boolArray, 0);

                    return new DataValue(boolArray);
                }

                // An empty, whitespace-only or "" raw array value yields a DataValue carrying only
                // BadDataUnavailable, so the parser is never called for it.
                if (string.IsNullOrWhiteSpace(rawValue) || rawValue.Equals("\"\""))
                {
                    return new DataValue(StatusCodes.BadDataUnavailable);
                }

                krlValue = KrlDataListParserFactory.ParseAdsArrayValue(rawValue, krlInfo);
                value = new DataValue(krlValue.Value ?? Variant.Null);
            }

            // The parser can mark a value as uncertain; the status is then set to Uncertain on the
            // already built DataValue, replacing its default good status.
            if (krlValue.IsUncertain)
            {
                value.StatusCode = StatusCodes.Uncertain;
            }

            return value;

            // A local function, so it reads dataType and the krlValue assigned on the scalar path;
            // it is only called from that path.
            Variant GetEnumVariant()
            {
                return new Variant(EnumConversion.ConvertEnum(dataType, (krlValue.Value ?? Variant.Null).ToString()), 
                                   new TypeInfo(BuiltInType.Enumeration));
            }
        }

        #endregion

        #region write

        /// <summary>
        /// Create a string that can be written to the ADS connection as an uncompressed source from the WriteParameter and its value.
        /// </summary>
        /// <remarks>
        /// The return value is an array of strings. This array will contain a single value if the WriteParameter's DataValue is a scalar 
        /// or an array of dimension one. For arrays with spans greater than one, the DataValue will be treated as a block of memory 
        /// and the strings will be ordered from inner most square bracket block to the outer square bracket block.
        /// </remarks>
        public string[] ConvertToString(WriteParameter writeParameter)
        {
            // Writing also needs the declaration to be a KrlVariableDeclaration, because its type
            // definition and string length drive the scalar conversion.
            var krlInfo = writeParameter.VariableInfo as KrlVariableDataInfo;
            if (krlInfo == null)
            {
                throw new ArgumentException("Only krl variables can be converted!", nameof(writeParameter));
            }

            var declaration = krlInfo.Declaration;
            var variableDecl = declaration as KrlVariableDeclaration;
            if (variableDecl == null)
            {
                throw new ArgumentException("Only krl variables can be converted!", nameof(writeParameter));
            }

            var result = new List<string>();
            var value = writeParameter.DataValue.WrappedValue;

            // Only when both the declaration and the incoming value are arrays is the value split
            // per element; in every other case the whole value becomes one string.
            if (krlInfo.IsArray && value.IsArray) // declare array of something in krl => {int: timer[50]}, {struc: frame_type[16] 
            {
                // incoming variant is the same dimension as declaration?
                if (value.Dimensions.Length != (int)krlInfo.Dimensions.Length)
                {
                    throw new ArgumentException(
                            $"The type dimensions {krlInfo.Dimensions.Length} are not equal to the value dimensions {value.Dimensions.Length}.", 
                        nameof(writeParameter));
                }

                // incoming variant is the same dimension as declaration?
                if (krlInfo.Dimensions.Where((index, dim) => value.Dimensions[dim] != index).Any())
                {
                    if (writeParameter.NumericRange.IsEmpty)
                    {
                        throw new ArgumentException(
                            $"The dimensions of the type [{string.Join(",", krlInfo.Dimensions)}] are not equal to the value dimensions [{string.Join(",", value.Dimensions)}]",
                            nameof(writeParameter));
                    }
                }

                // dll receives a matrix - can be 1, 2 or more level of arrays
                // matrix-> value: {int [49] array)
                if (value.IsMatrix) 
                {
                    // Matrix elements are walked in the matrix's own flat element order, so a 2x2
                    // matrix produces four strings.
                    var matrix = value.GetValue<Matrix>(null);

                    foreach (object elem in matrix.Elements) // e.g. 2x2 matrix
                    {
                        // Matrix elements are plain objects, so each is rewrapped with an explicit
                        // type. Enums are cast to int, simple types get the declared built-in
                        // type, and structures become ExtensionObjects. Any other type definition
                        // is rejected.
                        var parameterValue = krlInfo.TypeDefinition switch
                        {
                            KrlTypeDefinitionEnum _ => new Variant((int)elem),
                            KrlTypeDefinitionSimple typeDefSimple => new Variant(elem, 
                                new TypeInfo(typeDefSimple.SimpleDataType.BuiltInType)), //the builtintype shall be know to avoid problems
                            KrlTypeDefinitionStruc _ => new Variant(elem, TypeInfo.Scalars.ExtensionObject),
                            _ => throw new ArgumentOutOfRangeException(),
                        };

                        // Every element uses the same element name, so structure field lookups
                        // resolve the same member for all of them.
                        result.Add(ConvertScalarToString(parameterValue, writeParameter.ElementName, variableDecl));
                    }
                }
                // incoming variant is a simple array
                else
                {
                    // A one-level array is split into its Variants, and each is converted in
                    // order.
                    result.AddRange(from variant in value.ToVariantArray()
                                    select ConvertScalarToString(variant, writeParameter.ElementName, variableDecl));
                }
            }
            // incoming variant is scalar
            else
            {
                result.Add(ConvertScalarToString(value, writeParameter.ElementName, variableDecl));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Convert an OPC value into a KRL value
        /// </summary>
        /// <param name="value">OPC value</param>
        /// <param name="elementName">Name of the declared variable. e.g. "A[1].b[2]"</param>
        /// <param name="variableDecl">KRL variable declaration</param>
        private static string ConvertScalarToString(Variant value, string elementName, KrlVariableDeclaration variableDecl)
        {
            // Without a type definition an empty map is used, so later field length lookups find
            // nothing instead of failing.
            var fieldLength = variableDecl.TypeDefinition?.FieldLength ?? new Dictionary<string, uint>();
            var stringLength = variableDecl.StringLength;
            // The conversion is chosen by the incoming Variant's type, not the declared type. Only
            // the String case can fall through to the declaration-based switch at the end.
            switch (value.DataType)
            {
                case BuiltInType.Boolean: //  => bool in krl
                    return KrlTypeConversion.ToAdsBoolean(value.ToBoolean());

                case BuiltInType.Int32: // integer to int OR enum

                    // The `{}` pattern only matches a non-null generic data type; without one, the
                    // integer is written as its decimal text.
                    if (variableDecl.TypeDefinition?.GenericDataType is {} generic)
                    {
                        switch (generic)
                        {
                            // An enum-classed type is checked first, so it is written as an enum
                            // literal even when it is not a GenericEnumeratedDataType.
                            case GenericDataType _ when generic.TypeClass == GenericDataTypeClass.Enum:
                                return GetEnumAdsString(value, generic);
                            case GenericSimpleDataType simple:
                                // A simple type declared as Enumeration still has its Int32 value
                                // mapped to an enum literal.
                                return simple.BuiltInType == BuiltInType.Enumeration ?
                                    GetEnumAdsString(value, simple) : value.ToInt32().ToString();
                            case GenericStructureDataType _:
                                // For a structure the member's own type is resolved from the
                                // element name, so an enum member is written by name and an
                                // integer member as a number.
                                var dataType = GetFieldDataType(variableDecl, elementName, fieldLength);
                                return dataType.TypeClass == GenericDataTypeClass.Enum ? 
                                    GetEnumAdsString(value, dataType) : value.ToInt32().ToString();
                            default:
                                return value.ToInt32().ToString();
                        }
                    }

                    return value.ToInt32().ToString();

                case BuiltInType.Byte: // for chars

                    // A Byte value is written as the first character of its string form.
                    return value.ToString().Substring(0, 1);

                case BuiltInType.String:

                    // if is String set DATATYPE.StringLength if it differs from 0, else use length given in the DataValue!
                    if (stringLength != 0)
                    {
                        return KrlStringConverter.Escape(value.ToString(), stringLength);
                    }

                    // A declared STRING simple type with length zero takes its length from the
                    // value. Other declarations fall through to the structure field lookup.
                    var simpleDataType = variableDecl.TypeDefinition?.GenericDataType as GenericSimpleDataType;
                    if (simpleDataType != null)
                    {
                        if (simpleDataType.BuiltInType == BuiltInType.String)
                        {
                            // For a declared STRING simple type with a declared string length of
                            // zero, the length of the given value is used.
                            return KrlStringConverter.Escape(value.ToString(), value.ToString().Length);
                        }
                    }

                    // The field length map is keyed by the name built by
                    // GetFieldNameFromElementName, for example "TypeB.c" for "A.b.c" when b has
                    // type TypeB.
                    var fieldName = GetFieldNameFromElementName(elementName, variableDecl);
                    if (fieldLength.ContainsKey(fieldName))
                    {
                        return KrlStringConverter.Escape(value.ToString(), (int)fieldLength[fieldName]);
                    }
                    // With no length found, the string goes on to the declaration-based switch
                    // after this one.
                    break;

                case BuiltInType.Double: // => 64 bit real
                case BuiltInType.Float:   // => 32 bit real => REAL in krl
                    return KrlTypeConversion.ToAdsReal(value);

                case BuiltInType.ByteString:

                    // Bytes are written as a bit string wrapped in 'B and a closing quote, the
                    // same form the read path accepts for boolean arrays.
                    return $"'B{KrlStringConverter.ConvertByteArrayToBitString(value.ToByteString(), -1)}'";

                case BuiltInType.ExtensionObject: // structure                                

                    // [struc: type x, struct_y_mk_n DUT Y{ x 1}] => $Variable =  ['(TYPE X, Int32 1)', '(TYPE X, Int32 2)']                                                    
                    return KrlTypeConversion.ToAdsAggregate((IEncodeable)value.ToExtensionObject().Body, fieldLength);

                case BuiltInType.Enumeration:
                    {
                        if (variableDecl.TypeDefinition != null)
                        {
                            // A null value is written as the enum's entry for 0. An empty result
                            // means the number has no matching literal, which is turned into an
                            // exception.
                            var enumAsKrl = EnumConversion.ToAdsString(value.IsNull ? 0 : value.ToInt32(), 
                                variableDecl.TypeDefinition.GenericDataType as GenericEnumeratedDataType);
                            if (string.IsNullOrEmpty(enumAsKrl))
                            {
                                throw new InvalidOperationException($"The value {value} is not valid for enum {variableDecl.Name}!");
                            }
                            return enumAsKrl;
                        }

                        throw new InvalidOperationException($"Krl variableDeclaration {variableDecl.Name} has no TypeDefinition.");
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Reached only from the String case when no length was found. Strings use the
            // declaration's string length here, and an unknown type definition yields null.
            switch (variableDecl.TypeDefinition)
            {
                case KrlTypeDefinitionEnum _:
                    return EnumConversion.ConvertEnum(variableDecl.TypeDefinition, value);
                case KrlTypeDefinitionSimple simpleType:
                    return value.DataType != BuiltInType.String ?
                        KrlTypeConversion.ToAdsFormat(value, simpleType.SimpleDataType, fieldLength) :
                        KrlTypeConversion.ToAdsString(value, stringLength, simpleType.SimpleDataType);
                case KrlTypeDefinitionStruc structType:
                    return KrlTypeConversion.ToAdsAggregate((IEncodeable)value.ToExtensionObject().Body, structType.FieldLength);
                case KrlTypeDefinitionUnknown _:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Enumerated types convert through their own definition. The types named PRO_STATE and
        /// PRO_MODE, compared ignoring case, convert through the ProStateEnum and ProModeEnum
        /// types. A null value counts as 0, and any other type throws.
        /// </summary>
        private static string GetEnumAdsString(Variant value, GenericDataType dataType)
        {
            switch (dataType)
            {
                case GenericEnumeratedDataType enumType:
                    return EnumConversion.ToAdsString(value.IsNull ? 0 : value.ToInt32(), enumType);
                case GenericDataType _ when dataType.Name.Name.Equals("PRO_STATE", StringComparison.CurrentCultureIgnoreCase):
                    return EnumConversion.ToAdsString((ProStateEnum)(value.IsNull ? 0 : value.ToInt32()));
                case GenericDataType _ when dataType.Name.Name.Equals("PRO_MODE", StringComparison.CurrentCultureIgnoreCase):
                    return EnumConversion.ToAdsString((ProModeEnum)(value.IsNull ? 0 : value.ToInt32()));
            }

            throw new InvalidOperationException($"The value {value} is not valid for enum {dataType.Name}!");
        }

        /// <summary>
        /// Gets the field data type.
        /// </summary>
        /// <param name="krlVariableDecl">The krl variable ScalarDeclaration.</param>
        /// <param name="elementName">The element name e.g. "A[1].b[2]".</param>
        /// <param name="fieldLength">Length of the field when this field is string.</param>
        /// <returns>A Type to convert.</returns>
        private static GenericDataType GetFieldDataType(KrlVariableDeclaration krlVariableDecl, string elementName, IDictionary<string, uint> fieldLength)
        {
            // The first segment is the variable itself, so "A[1].b[2]" leaves just "b[2]"; with no
            // member segment there is no field type and null is returned.
            var variableNames = elementName.Split('.').Skip(1);
            var names = variableNames as string[] ?? variableNames.ToArray();
            if (!names.Any())
            {
                return null;
            }

            // Each segment narrows the type by one level, starting from the declaration's type.
            // For "A.b.c" the type of b is resolved first, then c within it.
            var fieldType = krlVariableDecl.TypeDefinition;
            foreach (var name in names)
            {
                fieldType = GetFieldType(fieldType, name, fieldLength);
            }

            return fieldType.GenericDataType;
        }

        /// <summary>
        /// Gets the name of the field from an element name.
        /// </summary>
        /// <param name="elementName">The element name e.g. "A[1].b[2]".</param>
        /// <param name="variableDecl">The krl variable ScalarDeclaration.</param>
        private static string GetFieldNameFromElementName(string elementName, KrlVariableDeclaration variableDecl)
        {
            // Only segments after the variable name are used. The loop below handles all but the
            // last segment, and the last is appended afterwards.
            var variableNames = elementName.Split('.').Skip(1).ToArray();

            var fieldName = "";
            var typeDefinition = variableDecl.TypeDefinition.GenericDataType;

            for (var i = 0; i < variableNames.Count() - 1; i++)
            {
                switch (typeDefinition)
                {
                    // Structures (UDTs)
                    case GenericStructureDataType structType:
                        // If a segment is not a field of the current structure, the prefix built
                        // so far is returned without the last segment.
                        if (!structType.Fields.Contains(StripDimensions(variableNames[i])))
                        {
                            return fieldName;
                        }

                        // The key uses the field's type name, not the field name. For "A.b.c" with
                        // b of type TypeB, this step builds ".TypeB" and then moves into TypeB.
                        fieldName += "." + structType[StripDimensions(variableNames[i])].TypeDescription.Name.Name;
                        typeDefinition = structType[StripDimensions(variableNames[i])].TypeDescription;
                        break;
                    default:
                        // Outside a structure the raw segment text is appended as-is, including
                        // any index brackets.
                        fieldName += "." + variableNames[i];
                        break;
                }
            }

            // Only the last prefix part is kept, so the key is always "<type or segment>.<last
            // segment>". With one segment, as in "A.s", the key is just "s".
            fieldName = !string.IsNullOrEmpty(fieldName) ? fieldName.Substring(fieldName.LastIndexOf(".", StringComparison.Ordinal)) : "";
            fieldName += "." + variableNames.Last();

            // Brackets are cut from the first '[' onward, so "TypeB.c[3]" becomes "TypeB.c".
            return StripDimensions(fieldName.TrimStart('.'));
        }

        /// <summary>
        /// Gets the type of the field of a structure.
        /// </summary>
        /// <param name="variableDeclarationTypeDefinition">the krl variableDeclarationTypeDefinition with all its fields.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="fieldLength">Length of the field when this field is string.</param>
        private static KrlTypeDefinition GetFieldType(
            KrlTypeDefinition variableDeclarationTypeDefinition,
            string elementName,
            IDictionary<string,uint> fieldLength)
        {
            // The scope is copied into any enum or structure definition created for a member of a
            // structure type.
            var scope = variableDeclarationTypeDefinition.Scope;

            // dynamically linked datatype e.g. protype => a FRAME struct
            if (variableDeclarationTypeDefinition is KrlTypeDefinitionSimple simpleType && 
                    typeof(IEncodeable).IsAssignableFrom(simpleType.SystemType))
            {
                // The property is matched ignoring case, so element names in any casing find it.
                // Only public instance properties with a DataMemberAttribute count as members.
                var pi = simpleType.SystemType
                    .GetProperty(elementName, 
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);

                if (!(pi?.GetCustomAttributes(typeof(DataMemberAttribute)).FirstOrDefault() is DataMemberAttribute))
                {
                    return null;
                }

                var type = pi.PropertyType;

                // Any of these integer CLR types maps to the KRL integer type, and both float and
                // double map to the real type.
                if (type == typeof(byte) || type == typeof(sbyte) || type == typeof(int) || type == typeof(uint) || type == typeof(short) || type == typeof(ushort))
                {
                    return KrlTypeDefinitionSimple.IntType;
                }

                if (type == typeof(float) || type == typeof(double))
                {
                    return KrlTypeDefinitionSimple.RealType;
                }

                if (type == typeof(bool))
                {
                    return KrlTypeDefinitionSimple.BoolType;
                }

                if (type == typeof(ByteString))
                {
                    return KrlTypeDefinitionSimple.ByteStringType;
                }

                // The two known enum types get a simple definition that carries their own data
                // type id, with null as the final argument.
                if (type == typeof(ProModeEnum))
                {
                    return new KrlTypeDefinitionSimple(type.Name, type, Landalia.UaLandaliaRobotics.DataTypeIds.ProModeEnum, null);
                }
                if (type == typeof(ProStateEnum))
                {
                    return new KrlTypeDefinitionSimple(type.Name, type, Landalia.UaLandaliaRobotics.DataTypeIds.ProStateEnum, null);
                }

                // A nested encodeable member becomes a new simple definition, so the next segment
                // is resolved again through this reflection branch.
                if (typeof(IEncodeable).IsAssignableFrom(type))
                {
                    return KrlTypeDefinitionSimple.CreateFromEncodeableType(type);
                }

                // A property of any type not listed, such as long or string, gives no type.
                return null;
            }

            // statically linked datatype accessed by reference to predeclared struct
            if (variableDeclarationTypeDefinition is KrlTypeDefinitionStruc structType)
            {
                // Index brackets are removed so "b[]" or "b[2]" matches the declared field "b".
                var fieldName = StripDimensions(elementName);

                // Field names are compared ignoring case. A missing field gives a default pair
                // with a null Value, which is checked next.
                var field = structType.StructureData.FirstOrDefault(pair => pair.Key.Equals(fieldName, StringComparison.OrdinalIgnoreCase));

                if (field.Value == null)
                {
                    return null;
                }

                // The length stays -1 unless a length is found. The "Struct.field" key is tried
                // before the bare field name, so a structure-specific length wins.
                var length = -1;
                if (fieldLength.TryGetValue($"{structType.Name}.{fieldName}", out var vlength) || fieldLength.TryGetValue(fieldName, out vlength))
                {
                    length = (int) vlength;
                }

                // The member's type description picks the new definition. Enums and nested
                // structures keep the scope, and nested structures also get the same field length
                // map.
                switch (field.Value.TypeDescription)
                {
                    case GenericEnumeratedDataType enumType:
                        return new KrlTypeDefinitionEnum(enumType, scope);
                    case GenericSimpleDataType simple:
                        return new KrlTypeDefinitionSimple(simple, length);
                    case GenericStructureDataType structField:
                        return new KrlTypeDefinitionStruc(structField, fieldLength, scope);
                    default:
                        return null;
                }
            }

            return null;
        }

        private static string StripDimensions(string varName)
        {
            // Only the part before the first '[' is kept, so "b[2]" gives "b", and a name without
            // brackets is returned unchanged.
            var dimensionIndex = varName.IndexOf('[');
            if (dimensionIndex > -1)
            {
                varName = varName.Substring(0, dimensionIndex);
            }
            return varName;
        }

        #endregion
    }
}
