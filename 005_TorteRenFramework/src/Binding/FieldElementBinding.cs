/*
 * Exposes one field of a structured source value as a variable binding of its own. The constructor
 * maps the field's type description to a .NET type and builds name, original name, address and
 * dimensions from the parent. It also keeps the field description for later lookups.
 * ConvertFromSource unpacks the parent's ExtensionObject and reads the field by name from a
 * ComplexObject or GenericEncodeableObject body. When the field is null it substitutes a typed
 * default marked UncertainInitialValue. Any other shape of value yields BadDataUnavailable.
 */
using System;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.Implementation;
using NormeTra.UaBase;

namespace TorteRen.Framework.Binding
{
        public class FieldElementBinding : VariableBinding
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="FieldElementBinding"/> class.
            /// </summary>
            /// <param name="variableBinding">base VariableBinding</param>
            /// <param name="fieldInfo">Binary encoded field information provided by an NormeTra server.</param>
            /// <param name="name">The browse name and name of the parameter. Use this parameter only to
            /// overwrite the name of the parameter.</param>
            /// <param name="stringLength">fixed string length of strings</param>
            public FieldElementBinding(IVariableInfo variableBinding,
                GenericStructureDataTypeField fieldInfo, string name = null, int stringLength = -1) : base(
                variableBinding)
            {
                FieldInfo = fieldInfo;
                // GetSystemType throws ArgumentOutOfRangeException for an unsupported type class,
                // which aborts construction.
                SourceDataType = GetSystemType(fieldInfo);
                // A passed name overrides the field's own name; OriginalName and Description use
                // the resulting name.
                AbsoluteName = new AbsoluteName(name ?? fieldInfo.Name);
                GenericOpcType = fieldInfo.TypeDescription;
                StringLength = stringLength;

                // For example, parent "Motor" and field "Speed" give "Motor.Speed".
                OriginalName = variableBinding.OriginalName + "." + AbsoluteName.Name;

                if (Description != null)
                {
                    Description += "; Field: " + AbsoluteName.Name;
                }

                // For array types only the rank is known, so each dimension length stays 0; e.g.
                // int[,] gives two zero entries.
                if (SourceDataType.IsArray)
                {
                    int arrayRank = SourceDataType.GetArrayRank();
                    Dimensions = new uint[arrayRank];
                }
                else
                {
                    Dimensions = Array.Empty<uint>();
                }
                // The field's address extends the parent's fragment with "." and the BrowseName.
                Address = Profile.CreateAddress(variableBinding.Address.AbsolutePath,
                    variableBinding.Address.Fragment + "." + BrowseName);
            }

            /// <summary>
            /// fixed string length of strings
            /// </summary>
            public int StringLength { get; }

            protected GenericStructureDataTypeField FieldInfo { get; }


            /// <inheritdoc />
            public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
            {
                DataValue value;
                // The parent must describe a structure; otherwise a warning is logged and no value
                // is extracted.
                if (InnerVariableInfo.GenericOpcType is GenericStructureDataType)
                {
                    // The try also covers GetDefaultDataValue, so an exception there, such as from
                    // creating a default instance, becomes a status built from the exception.
                    try
                    {
                        if (dataSourceValue.DataValue.Value is ExtensionObject extensionObject)
                        {
                            
                            // Both body kinds are searched by field name; a missing field fails
                            // the when clause and falls through to default, giving
                            // BadDataUnavailable.
                            switch (extensionObject.Body)
                            {
                                // A null field value is replaced by a typed default; a present
                                // value keeps the parent's status and source timestamp.
                                case ComplexObject complexResult 
                                    when complexResult.TryGetFieldValue(FieldInfo.Name, out var result):
                                    value = result.IsNull
                                        ? this.GetDefaultDataValue(dataSourceValue.DataValue.SourceTimestamp)
                                        : new DataValue(result, dataSourceValue.DataValue.SourceTimestamp)
                                        {
                                            StatusCode = dataSourceValue.DataValue.StatusCode
                                        };
                                    break;
                                case GenericEncodeableObject encodableResult 
                                    when encodableResult.TryGetFieldValue(FieldInfo.Name, out var result):
                                    value = result.IsNull
                                        ? this.GetDefaultDataValue(dataSourceValue.DataValue.SourceTimestamp)
                                        : new DataValue(result, dataSourceValue.DataValue.SourceTimestamp)
                                        {
                                            StatusCode = dataSourceValue.DataValue.StatusCode
                                        };
                                    break;
                                default:
                                    value = new DataValue(StatusCodes.BadDataUnavailable);
                                    break;
                            }
                        }
                        else
                        {
                            // Values that are not ExtensionObjects, including null, cannot hold
                            // fields; these bad results carry no timestamp.
                            value = new DataValue(StatusCodes.BadDataUnavailable);
                        }
                    }
                    catch (Exception ex)
                    {
                        value = new DataValue(new StatusCode(ex));
                    }
                }
                else
                {
                    LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(
                        "Call with invalid variable info! The variable is not of type GenericStructureDataType.");
                    value = new DataValue(StatusCodes.BadDataUnavailable);
                }

                // The caller state is passed through whatever the outcome.
                return new DataSourceValue(this, value, dataSourceValue.CallerState);
            }

            /// <summary>
            /// Gets the system type for a variable description as defined by the UaServer
            /// </summary>
            /// <param name="fieldInfo">Field info with description of the binary field. Used to build the result instance</param>
            /// <returns></returns>
            private static Type GetSystemType(GenericStructureDataTypeField fieldInfo)
            {
                // Chooses the .NET type that reads of this field produce.
                switch (fieldInfo.TypeDescription.TypeClass)
                {
                    case GenericDataTypeClass.SimpleType:
                        // ExtensionObject fields are resolved through the global encodeable
                        // factory by their DataTypeId.
                        if (((GenericSimpleDataType) fieldInfo.TypeDescription).BuiltInType == BuiltInType.ExtensionObject)
                        {
                            return EncodeableFactory.GlobalFactory.GetSystemType(
                                ((GenericSimpleDataType) fieldInfo.TypeDescription).DataTypeId);
                        }
                        // Other built-in types map by type and value rank, so a scalar and an
                        // array of the same built-in type get different .NET types.
                        return TypeUtils.GetSystemType(((GenericSimpleDataType) fieldInfo.TypeDescription).BuiltInType,
                            fieldInfo.ValueRank);

                    case GenericDataTypeClass.StructuredType:
                        // Structures and unions both use the generic ComplexObject.
                        return typeof(ComplexObject);
                    case GenericDataTypeClass.UnionType:
                        return typeof(ComplexObject);
                    case GenericDataTypeClass.EncodeableType:
                    // Encodeable and enumeration fields are typed as string.
                    case GenericDataTypeClass.Enumeration:
                        return typeof(string);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            
            /// <summary>
            /// Builds the value used when a field is present but null. That is an empty string, a
            /// new SourceDataType instance for ExtensionObject, the built-in default as a scalar,
            /// or an empty ComplexObject for structures. Each of these carries
            /// UncertainInitialValue and the parent's timestamp; any other type description returns
            /// BadDataUnavailable.
            /// </summary>
            private DataValue GetDefaultDataValue(DateTime sourceTimestamp)
            {
                switch (this.FieldInfo.TypeDescription)
                {
                    case GenericSimpleDataType simpleType:
                        switch (simpleType.BuiltInType)
                        {
                            case BuiltInType.String:
                                return new DataValue(new Variant(string.Empty),
                                    sourceTimestamp)
                                {
                                    StatusCode = new StatusCode(StatusCodes.UncertainInitialValue,
                                        "The field is not initialized!")
                                };

                            case BuiltInType.ExtensionObject:
                                // Activator needs a SourceDataType with a public parameterless
                                // constructor; the as cast yields null when the instance is not
                                // IEncodeable.
                                return new DataValue(
                                    new Variant(Activator.CreateInstance(this.SourceDataType) as IEncodeable),
                                    sourceTimestamp)
                                {
                                    StatusCode = new StatusCode(StatusCodes.UncertainInitialValue,
                                        "The field is not initialized!")
                                };

                            default:
                                // Value rank -1 marks the default as a scalar.
                                return new DataValue(
                                    new Variant(TypeUtils.GetDefaultValue(simpleType.BuiltInType),
                                        new TypeInfo(simpleType.BuiltInType, -1)),
                                    sourceTimestamp)
                                {
                                    StatusCode = new StatusCode(StatusCodes.UncertainInitialValue,
                                        "The field is not initialized!")
                                };
                        }

                    case GenericStructureDataType compexType:
                        return new DataValue(new Variant(new ComplexObject(compexType)), sourceTimestamp)
                        {
                            StatusCode = new StatusCode(StatusCodes.UncertainInitialValue,
                                "The field is not initialized!")
                        };

                    default:
                        return new DataValue(StatusCodes.BadDataUnavailable);
                }
            }
        }
}
