/*
 * Holds a structure, a structure with optional fields, or a union whose layout comes from a
 * GenericStructureDataType given at run time. It keeps one Variant per definition field in a list
 * that is aligned by index with the definition. SetType fills that list with defaults and builds a
 * name-to-index map. The indexers read and write single slots, and for unions and optional-field
 * structures they keep slot 0 (the switch value or encoding mask) in step with what was written.
 * Decode rebuilds the list field by field through DecodeField, and Encode walks the same
 * definition through EncodeField, which checks rank and type before calling the matching typed
 * writer. Equality and formatting skip the slots that the mask or switch value marks as absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NormeTra.UaBase;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    /// A class whose definition is determined at run-time.
    /// </summary>
    public class ComplexObject : EncodeableObject, IFormattable
    {
        #region Private Members
        /// <summary>
        /// Maps each field name to its slot index in values; filled by SetType and
        /// AddFieldDefaultValue and cleared together with values. The string indexer also checks
        /// that TypeDefinition.Fields still holds the same name at that index, so an entry that no
        /// longer matches the definition fails instead of reading the wrong slot.
        /// </summary>
        private readonly IDictionary<string, int> nameDictionary = new Dictionary<string, int>();

        /// <summary>
        /// One slot per definition field, in definition order. For unions and optional-field
        /// structures slot 0 holds the switch value or encoding mask, and the later slots are
        /// Variant.Null when the field is absent. After Decode of a union whose switch value names
        /// no field, only slot 0 exists, so code indexing this list must check Count first.
        /// </summary>
        private readonly List<Variant> values = new List<Variant>();

        #endregion

        #region Properties

        /// <summary>
        /// Initializes the object with its default values.
        /// </summary>
        public ComplexObject()
        {
            // With no definition, SetType leaves both values and nameDictionary empty, so the
            // string indexer throws, TryGetFieldValue returns false and ToString prints the
            // unknown marker.
            SetType(null);
        }

        /// <summary>
        /// Initializes the object with a type definition.
        /// </summary>
        public ComplexObject(GenericDataType dataType)
        {
            if (dataType == null)
            {
                throw new ArgumentNullException(nameof(dataType));
            }

            // Only these three type classes carry a field list, and the cast to
            // GenericStructureDataType below is done only for them; any other class is refused
            // with an ArgumentException before SetType runs.
            switch (dataType.TypeClass)
            {
                case GenericDataTypeClass.Structure:
                case GenericDataTypeClass.StructureWithOptionalFields:
                case GenericDataTypeClass.Union:
                {
                    SetType((GenericStructureDataType)dataType);
                    break;
                }

                default:
                {
                    throw new ArgumentException("Only structures and unions can be used to initialize the object.", nameof(dataType));
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Formats the value as a string.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // An object without a definition has no field names to print, so it gets a fixed
            // marker instead of braces.
            if (TypeDefinition == null)
            {
                return "(unknown)";
            }

            var buffer = new StringBuilder();

            buffer.Append("{");

            // Walks the definition rather than values, so every field name is printed even when
            // its slot is missing. For fields [Mode, Count] holding Int32 1 and UInt32 5, with
            // Mode an enumeration that maps 1 to Running, the result is {Mode=Running|Count=5}.
            for (int ii = 0; ii < TypeDefinition.Count; ii++)
            {
                if (ii > 0)
                {
                    buffer.Append("|");
                }

                buffer.Append(TypeDefinition[ii].Name);
                buffer.Append("=");

                // The values list can be shorter than the type definition, for example after a
                // union with an unknown switch value is decoded. Missing slots are skipped rather
                // than indexed.
                if (values.Count > ii)
                {
                    var typeInfo = TypeDefinition[ii].TypeDescription;

                    // Enumeration values are held as Int32, so they are shown by name when the
                    // enumeration type knows the number. A number without a name, or any other
                    // type, falls through to the plain Variant text below.
                    if ((values[ii].DataType == BuiltInType.Int32) && (typeInfo.TypeClass == GenericDataTypeClass.Enumeration))
                    {
                        var enumTypeInfo = (GenericEnumeratedDataType)typeInfo;

                        // An array enumeration field holding an int[] is printed as a nested {a|b}
                        // list, with each element named when known and numeric otherwise. The
                        // continue after the closing brace skips the generic append for the whole
                        // field.
                        if ((TypeDefinition[ii].ValueRank >= 0) && (values[ii].IsArray))
                        {
                            var enumValues = (int[])values[ii].Value;
                            buffer.Append("{");

                            for (int jj=0;jj<enumValues.Length;jj++)
                            {
                                if (jj > 0)
                                {
                                    buffer.Append("|");
                                }

                                // The continue skips the numeric append so each element is printed
                                // once, either by name or by number.
                                if (enumTypeInfo.TryGetValue(enumValues[jj], out var enumValue))
                                {
                                    buffer.Append(enumValue);
                                    continue;
                                }

                                buffer.Append(enumValues[jj]);
                            }

                            buffer.Append("}");
                            continue;
                        }
                        else
                        {
                            // Scalar case: the Variant is unboxed to int for the lookup; if the
                            // number has no name, control reaches the plain append below and the
                            // number is printed.
                            if (enumTypeInfo.TryGetValue((int)this.values[ii].Value, out var enumValue))
                            {
                                buffer.Append(enumValue);
                                continue;
                            }
                        }
                    }

                    // Uses the Variant's own string form, which also covers Null slots of absent
                    // union or optional fields.
                    buffer.Append(this.values[ii]);
                }
            }

            buffer.Append("}");

            return buffer.ToString();
        }
        #endregion

        #region EncodeableObject Members

        /// <summary>
        /// Gets the BinaryEncodingId of the Structure.
        /// </summary>
        public override ExpandedNodeId BinaryEncodingId
        {
            // Null when no definition is set. The id comes straight from the definition, so two
            // instances that share a definition always report the same encoding id.
            get { return TypeDefinition?.BinaryEncodingNodeId; }
        }

        /// <summary>
        /// Gets or sets the encoding mask for structure with optional fields.
        /// </summary>
        public uint EncodingMask
        {
            get
            {
                // Reads slot 0, which SetType and Decode reserve for the mask in optional-field
                // structures. The mask reads as 0 if the list is empty, which happens when the
                // definition has no fields.
                var type = TypeDefinition;

                if (type == null || type.TypeClass != GenericDataTypeClass.StructureWithOptionalFields)
                {
                    throw new NotSupportedException("Only Structures with Optional Fields have encoding masks.");
                }

                if (values.Count > 0)
                {
                    return values[0].ToUInt32();
                }

                return 0;
            }

            set
            {
                // Replaces the whole mask, so clearing a bit here makes Encode and IsEqual treat
                // that optional field as absent even though its slot keeps the old value.
                var type = TypeDefinition;

                if (type == null || type.TypeClass != GenericDataTypeClass.StructureWithOptionalFields)
                {
                    throw new NotSupportedException("Only Structures with Optional Fields have encoding masks.");
                }

                values[0] = value;
            }
        }

        /// <summary>
        /// Gets or sets the switch value for this union.
        /// </summary>
        public uint SwitchValue
        {
            get
            {
                // Reads slot 0, where SetType stores UInt32 0 and Decode stores the switch value
                // it read. An empty list reads as 0.
                var type = TypeDefinition;

                if (type == null || type.TypeClass != GenericDataTypeClass.Union)
                {
                    throw new NotSupportedException("Only Unions have switch fields.");
                }

                if (values.Count > 0)
                {
                    return values[0].ToUInt32();
                }

                return 0;
            }

            set
            {
                // Changing the switch value changes which slot Encode writes; the slot of the
                // field that was selected before is left as it was.
                var type = TypeDefinition;

                if (type == null || type.TypeClass != GenericDataTypeClass.Union)
                {
                    throw new NotSupportedException("Only Unions have switch fields.");
                }

                values[0] = value;
            }
        }

        /// <summary>
        /// The definition for the structure/union.
        /// </summary>
        public GenericStructureDataType TypeDefinition { get; private set; }

        /// <summary>
        /// Gets the ExpandedNodeId of the DataTypeDefinition used to encode the structure.
        /// </summary>
        public override ExpandedNodeId TypeId
        {
            // Null when no definition is set; otherwise the data type id of the definition, shared
            // by every instance built from it.
            get { return TypeDefinition?.DataTypeId; }
        }

        /// <summary>
        /// Gets the XmlEncodingId of the Structure.
        /// </summary>
        public override ExpandedNodeId XmlEncodingId
        {
            get { return TypeDefinition?.XmlEncodingNodeId; }
        }

        /// <summary>
        /// Gets or sets the value of a field.
        /// </summary>
        public Variant this[string name]
        {
            get
            {
                // Without a definition no name can be resolved, so every name is reported as
                // unknown.
                if (TypeDefinition == null)
                {
                    throw new KeyNotFoundException("The field " + name + " is unknown!");
                }

                // Three guards apply: the name must be in the map, the definition must still name
                // the same field at that index, and the slot must exist. A union decoded with an
                // unknown switch value has only slot 0, so any other name throws here. The switch
                // or mask field itself is never put in the map for unions and optional-field
                // structures, so its name also throws.
                if (!nameDictionary.TryGetValue(name, out var index) ||
                    TypeDefinition.Fields[index] != name ||
                    index >= values.Count)
                {
                    throw new KeyNotFoundException(string.Format("The field {0} is unknown in type {1}!", name, TypeDefinition.Name));
                }

                // Reads the raw slot through the int indexer, so absent union or optional fields
                // come back as Variant.Null rather than failing.
                return this[index];
            }

            set
            {
                if (TypeDefinition == null)
                {
                    throw new KeyNotFoundException("The field " + name + " is unknown!");
                }

                // Uses the same three guards as the getter, so an unknown name or a missing slot
                // never reaches the int indexer.
                if (!nameDictionary.TryGetValue(name, out var index) ||
                    TypeDefinition.Fields[index] != name ||
                    index >= values.Count)
                {
                    throw new KeyNotFoundException(string.Format("The field {0} is unknown in type {1}!", name, TypeDefinition.Name));
                }

                // Goes through the int indexer, so the value is type-checked and the switch value
                // or encoding mask is updated as a side effect.
                this[index] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of a field.
        /// </summary>
        public Variant this[int ii]
        {
            get
            {
                // Only the list length is checked; a negative index is passed on to List, which
                // throws ArgumentOutOfRangeException.
                if (values.Count <= ii)
                {
                    throw new KeyNotFoundException();
                }

                return values[ii];
            }

            set
            {
                // The slot must already exist and the definition must cover the index, so this
                // setter never grows the list; a union left with only slot 0 after Decode accepts
                // writes to index 0 only.
                if (values.Count <= ii || TypeDefinition == null || TypeDefinition.Count <= ii)
                {
                    throw new KeyNotFoundException();
                }

                // Slot 0 of a union or optional-field structure is a control value. It is
                // converted rather than type-checked: writing Int32 3 to a union stores UInt32 3,
                // which Encode then uses to select the field whose switch value is 3.
                if (ii == 0)
                {
                    switch (TypeDefinition.TypeClass)
                    {
                        case GenericDataTypeClass.Union:
                        {
                            values[0] = value.ToUInt32();
                            return;
                        }

                        case GenericDataTypeClass.StructureWithOptionalFields:
                        {
                            values[0] = value.ToUInt64();
                            return;
                        }
                    }
                }

                // Every other slot must match the field's declared type and rank exactly as
                // CheckDataType decides. The value is passed by ref but CheckDataType never
                // changes it, so the stored value is the one given.
                if (!CheckDataType(TypeDefinition[ii].TypeDescription, TypeDefinition[ii].ValueRank, ref value))
                {
                    throw new InvalidCastException("The value is not the correct type for the field " + TypeDefinition[ii].Name + ".");
                }

                // The value is stored before the control slot is updated, so a type mismatch above
                // leaves both the slot and the control value untouched.
                values[ii] = value;

                switch (TypeDefinition.TypeClass)
                {
                    case GenericDataTypeClass.StructureWithOptionalFields:
                    {
                        var genericType = (GenericOptionalFieldListDataType)TypeDefinition;

                        // Sets the written field's bit in the mask and leaves every other bit as
                        // it is. If EncodingMaskIndex gives 2 for this field and the mask was 1,
                        // the new mask is 1 | (1 << 2) = 5. Mandatory fields leave the mask
                        // unchanged.
                        if (genericType.IsFieldOptional(genericType[ii].Name))
                        {
                            values[0] = values[0].ToUInt32() | (uint)(1 << (int)genericType.EncodingMaskIndex[genericType[ii].Name]);
                        }

                        break;
                    }

                    case GenericDataTypeClass.Union:
                    {
                        var genericType = (GenericUnionDataType)TypeDefinition;

                        // Writing any union field makes it the selected one: slot 0 becomes that
                        // field's switch value, or UInt32 0 if the definition has none for its
                        // name. Values left in other slots are kept but Encode writes only the
                        // selected field.
                        values[0] = (genericType.TryGetSwitchValue(TypeDefinition[ii].Name, out var switchValue)) ? new Variant(switchValue) : (Variant)0U;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the object from a stream.
        /// </summary>
        public override void Decode(IDecoder decoder)
        {
            // read assign the values to the extended object.
            base.Decode(decoder);

            // nothing to do if the type definition is not known.
            var dataType = this.TypeDefinition;
            // Without a definition nothing beyond base.Decode is read, and the existing values are
            // kept.
            if (dataType == null)
            {
                return;
            }

            // clear existing values.
            this.values.Clear();

            // values was cleared just above, so each branch rebuilds the list from scratch in
            // definition order. In the default branch the grow-or-replace test therefore always
            // takes the append path.
            switch (dataType.TypeClass)
            {
                case GenericDataTypeClass.Union:
                {
                    // The switch value is read as definition field 0 through DecodeField, with
                    // UInt32 0 as the fallback that DecodeField returns for a built-in type it has
                    // no case for.
                    var genericType = (GenericUnionDataType)dataType;

                    // switch value is always the first value.
                    values.Add(this.DecodeField(decoder, dataType[0], (Variant)0U));

                    // decode the selected field.
                    if (!genericType.TryGetSwitchField(values[0].ToUInt32(), out var switchField))
                    {
                        // When the switch value names no field, only slot 0 is kept. Afterwards
                        // the string indexer rejects every other field name and Encode throws on
                        // the missing slots.
                        return;
                    }

                    // Every field other than the selected one gets an empty slot so that indices
                    // stay aligned. For example, with fields [switch, A, B, C] and B selected, the
                    // values are [2, null, B, null].
                    for (int ii = 1; ii < dataType.Count; ii++)
                    {
                        // Field names are compared, so exactly one field body is read from the
                        // stream after the switch value, and the decoder position stays in step
                        // with the encoded data.
                        if (switchField != dataType[ii].Name)
                        {
                            // add an empty value.
                            values.Add(Variant.Null);
                            continue;
                        }

                        // The default value is built before DecodeField runs and is only returned
                        // for built-in types DecodeField cannot read. For a nested structure this
                        // builds a complete default object that is then discarded; for an
                        // option-set field GetDefaultValue throws before anything is read.
                        values.Add(this.DecodeField(decoder, dataType[ii], GetDefaultValue(dataType[ii])));
                    }

                    break;
                }

                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    // The mask is read with the definition's own mask field name through
                    // ReadUInt32 rather than through DecodeField, the same way Encode writes it.
                    var genericType = (GenericOptionalFieldListDataType)dataType;

                    // encoding mask is always the first value read.
                    var decodedEncodingMask = decoder.ReadUInt32(genericType.EncodingMaskField);
                    // Stored as UInt32 in slot 0; the EncodingMask getter, Encode and IsEqual all
                    // read it back from there.
                    values.Add(decodedEncodingMask);

                    // decode the values
                    for (int ii = 1; ii < dataType.Count; ii++)
                    {
                        // Each field first gets a Null slot so that absent fields still take up
                        // their index, which keeps the string and int indexers aligned with the
                        // definition.
                        values.Add(Variant.Null);

                        // check if the field is encoded.
                        if (!genericType.IsFieldEncoded(dataType[ii].Name, decodedEncodingMask))
                        {
                            // A field the mask marks as absent has nothing in the stream, so
                            // nothing is read and its slot stays Null.
                            continue;
                        }

                        // Present fields replace their Null placeholder with the decoded value,
                        // read in definition order.
                        values[ii] = this.DecodeField(decoder, dataType[ii], GetDefaultValue(dataType[ii]));
                    }

                    break;
                }

                default:
                {
                    // decode each field.
                    for (int ii = 0; ii < dataType.Count; ii++)
                    {
                        // Plain structures decode every field in order; there is no mask or
                        // switch, so the stream must hold all of them.
                        if (this.values.Count <= ii)
                        {
                            // allocate a new field with default value.
                            this.values.Add(this.DecodeField(decoder, dataType[ii], GetDefaultValue(dataType[ii])));
                            continue;
                        }

                        this.values[ii] = this.DecodeField(decoder, dataType[ii], GetDefaultValue(dataType[ii]));
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Encodes the contents of the extension object in an IEncoder.
        /// </summary>
        public override void Encode(IEncoder encoder)
        {
            // encodes the extended object.
            base.Encode(encoder);

            // nothing to do if there is no type definition.
            if (TypeDefinition == null)
            {
                // Without a definition only the base encoding is written.
                return;
            }

            try
            {
                // This check comes first so that the indexed reads of values below cannot run past
                // the list. A union decoded with an unknown switch value has one slot and fails
                // here.
                if (this.TypeDefinition.Count > this.values.Count)
                {
                    // This exception and any later one are logged below and passed on to the
                    // caller. The encoder may already hold part of the structure.
                    throw new StatusException(StatusCodes.BadDataEncodingInvalid, "Cannot encode structure with missing values. Expected={0} Actual={1}", TypeDefinition.Count, values.Count);
                }

                switch (this.TypeDefinition.TypeClass)
                {
                    case GenericDataTypeClass.Union:
                    {
                        // The switch value is written first through EncodeField with definition
                        // field 0, then the single field it selects is found by name and written;
                        // other slots are never written.
                        var genericType = (GenericUnionDataType)this.TypeDefinition;

                        // encode the switch value.
                        EncodeField(encoder, this.TypeDefinition[0], this.values[0]);

                        // encode the selected field.
                        if (!genericType.TryGetSwitchField(values[0].ToUInt32(), out var switchField))
                        {
                            // A switch value that names no field is written on its own, giving a
                            // union with no body.
                            return;
                        }

                        // The loop starts at 0 and stops at the first field whose name matches, so
                        // at most one field body is written.
                        for (int ii = 0; ii < TypeDefinition.Count; ii++)
                        {
                            if (switchField == TypeDefinition[ii].Name)
                            {
                                EncodeField(encoder, TypeDefinition[ii], values[ii]);
                                break;
                            }
                        }

                        break;
                    }

                    case GenericDataTypeClass.StructureWithOptionalFields:
                    {
                        var genericType = (GenericOptionalFieldListDataType)this.TypeDefinition;

                        // Unlike the general count check above, this also rejects extra slots, so
                        // every mask bit position lines up with exactly one slot.
                        if (genericType.Count != values.Count)
                        {
                            throw new StatusException(StatusCodes.BadDataEncodingInvalid, "Cannot encode optional field structure without an entry for each possible value.");
                        }

                        // encode the encoding mask.
                        var encodingMask = this.values[0].ToUInt32();
                        // The mask read from slot 0 is written first and then decides which of the
                        // later fields are written.
                        encoder.WriteUInt32(genericType.EncodingMaskField, encodingMask);

                        // encode the value.
                        for (int ii = 1; ii < TypeDefinition.Count; ii++)
                        {
                            // Fields the mask marks as absent are skipped, so their slots are
                            // never written even if they hold values.
                            if (!genericType.IsFieldEncoded(TypeDefinition[ii].Name, encodingMask))
                            {
                                continue;
                            }
                            EncodeField(encoder, TypeDefinition[ii], values[ii]);
                        }

                        break;
                    }

                    default:
                    {
                        // encode each field.
                        for (int ii = 0; ii < TypeDefinition.Count; ii++)
                        {
                            // Plain structures write every field in definition order; EncodeField
                            // turns Null scalar slots into defaults.
                            EncodeField(encoder, TypeDefinition[ii], values[ii]);
                        }

                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Encoding errors are logged as warnings and then rethrown, as noted above.
                TraceBase<TraceStackModuleInfo>.Warning(e, "Error encoding Type:{0}.", TypeDefinition.Name);
                // throw; keeps the original exception and stack trace for the caller after the
                // warning is written.
                throw;
            }
        }

        /// <summary>
        /// Returns true if the objects have the same values.
        /// </summary>
        public override bool IsEqual(IEncodeable encodeable)
        {
            // Any other encodeable type, and null, compares unequal.
            var value = encodeable as ComplexObject;

            if (value == null)
            {
                return false;
            }

            // check for empty values.
            if (values.Count == 0)
            {
                // Two objects with no slots are equal whatever their definitions, because this
                // returns before the definition check.
                return (value.values.Count == 0);
            }

            if (values.Count != value.values.Count)
            {
                return false;
            }

            // check type definition.
            var type1 = TypeDefinition;
            var type2 = value.TypeDefinition;

            // Definitions with the same name pass even if they are different instances; only
            // definitions with different names go on to the direct comparison.
            if (type1?.Name != type2?.Name)
            {
                if (TypeDefinition != value.TypeDefinition)
                {
                    return false;
                }
            }

            // Switches on the runtime type of the definition, so union and optional-field
            // definitions get their own rules and any other definition compares every slot.
            switch (TypeDefinition)
            {
                case GenericUnionDataType genericType:
                {
                    // The switch values must match first; after that only the selected field is
                    // compared.
                    if (!TypeUtils.IsEqual(values[0], value.values[0]))
                    {
                        return false;
                    }

                    long eqValue = values[0].ToInt64();

                    for (int ii = 1; ii < values.Count; ii++)
                    {
                        // A field is skipped when it has a switch value that differs from the
                        // shared one; fields without a switch value are still compared. With
                        // switch value 2 and fields A=1 and B=2, slot A is skipped and slot B is
                        // compared.
                        if (genericType.TryGetSwitchValue(genericType[ii].Name, out var switchValue) && (long)switchValue != eqValue)
                        {
                            continue;
                        }

                        if (!TypeUtils.IsEqual(values[ii], value.values[ii]))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                case GenericOptionalFieldListDataType genericType:
                {
                    // The masks must match exactly, so both sides have the same set of present
                    // fields.
                    if (!TypeUtils.IsEqual(values[0], value.values[0]))
                    {
                        return false;
                    }

                    long encodingMask = values[0].ToInt64();

                    for (int ii = 1; ii < values.Count; ii++)
                    {
                        // Slots the mask marks as absent are ignored, so stale values left there
                        // do not affect equality.
                        if (!genericType.IsFieldEncoded(genericType[ii].Name, encodingMask))
                        {
                            continue;
                        }

                        if (!TypeUtils.IsEqual(values[ii], value.values[ii]))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                default:
                {
                    // Pairs the slots by index and requires every pair to be equal. The counts are
                    // known to match from the check above, so value.values[index] is always in
                    // range.
                    return !values.Where((t, index) => !TypeUtils.IsEqual(t, value.values[index])).Any();
                }
            }
        }

        /// <summary>
        /// Formats the value as a string.
        /// </summary>
        public override string ToString()
        {
            // The format and provider arguments are not used by the formatter, so both overloads
            // give the same text.
            return ToString(null, null);
        }

        /// <summary>
        /// Tries to get the value for the specified field.
        /// </summary>
        public bool TryGetFieldValue(string name, out Variant value)
        {
            // value is Null whenever false is returned.
            value = Variant.Null;

            if (TypeDefinition == null)
            {
                return false;
            }

            // Searches TypeDefinition.Fields by linear scan instead of using nameDictionary, so
            // unknown names and missing slots give false rather than an exception, and the switch
            // or mask field can also be found.
            for (int ii = 0; ii < TypeDefinition.Fields.Count; ii++)
            {
                if (TypeDefinition.Fields[ii] != name)
                {
                    continue;
                }

                if (values.Count <= ii)
                {
                    // A known field without a slot, as after Decode of a union with an unknown
                    // switch value, ends the search with false.
                    break;
                }

                value = values[ii];
                return true;
            }

            return false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Decides whether a Variant fits a field of the given type and value rank. A value rank of
        /// 0 or more requires an array, and a negative rank requires a scalar. Nothing is
        /// converted, so UInt16 5 offered for a UInt32 field is rejected.
        /// </summary>
        private static bool CheckDataType(GenericDataType type, int valueRank, ref Variant value)
        {
            switch (type.TypeClass)
            {
                case GenericDataTypeClass.Simple:
                {
                    var simpleType = (GenericSimpleDataType)type;

                    switch (simpleType.BuiltInType)
                    {
                        // Variant fields accept any value, including arrays for scalar fields.
                        case BuiltInType.Variant:
                        {
                            return true;
                        }

                        // Enumeration values must be Int32, scalar or array to match the rank.
                        case BuiltInType.Enumeration:
                        {
                            return (value.DataType == BuiltInType.Int32) && (value.IsArray == (valueRank >= 0));
                        }
                    }

                    // a byte array may be given as a byte string.
                    if ((value.DataType == BuiltInType.ByteString) && (simpleType.BuiltInType == BuiltInType.Byte))
                    {
                        // A scalar ByteString is accepted only for a one-dimensional Byte array
                        // field; a ByteString for a scalar Byte field is rejected.
                        return (value.ValueRank == -1) && (valueRank == 1);
                    }

                    // All other simple fields need exactly the declared built-in type and the
                    // matching array shape.
                    return (value.DataType == simpleType.BuiltInType) && (value.IsArray == (valueRank >= 0));
                }

                case GenericDataTypeClass.Enumeration:
                {
                    return (value.DataType == BuiltInType.Int32) && (value.IsArray == (valueRank >= 0));
                }

                case GenericDataTypeClass.Structure:
                case GenericDataTypeClass.Union:
                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    // Nested structures must be wrapped in extension objects. The body is not
                    // examined here, but EncodeField later requires a ComplexObject body.
                    return (value.DataType == BuiltInType.ExtensionObject) && (value.IsArray == (valueRank >= 0));
                }
                case GenericDataTypeClass.OptionSet:
                {
                    // Option-set values are accepted as Int32.
                    return (value.DataType == BuiltInType.Int32) && (value.IsArray == (valueRank >= 0));
                }
            }

            // Any other type class is rejected, so fields of such types can't be set through the
            // indexers.
            return false;
        }

        /// <summary>
        /// Writes one field through the IEncoder method that matches its declared type and rank. A
        /// Null value passes the rank checks; scalars then get the built-in default, and nested
        /// structures get a new default object or an empty array.
        /// </summary>
        private static void EncodeField(IEncoder encoder, GenericStructureDataTypeField field, Variant value)
        {
            // Rejects an array given for a scalar field.
            if (!value.IsNull && (value.IsArray && (field.ValueRank < 0)))
            {
                throw new StatusException(StatusCodes.BadDataEncodingInvalid, "The value for field {0} is not a scalar.", field.Name);
            }

            // Rejects a scalar given for an array field, except a scalar ByteString given for a
            // Byte array.
            if (!value.IsNull && (!value.IsArray && (field.ValueRank >= 0) && !IsByteArrayAsByteString(field, value)))
            {
                throw new StatusException(StatusCodes.BadDataEncodingInvalid, "The value for field {0} is not an array.", field.Name);
            }

            switch (field.TypeDescription.TypeClass)
            {
                case GenericDataTypeClass.Simple:
                {
                    var genericType = (GenericSimpleDataType)field.TypeDescription;

                    // encode the enumerated value.
                    if (genericType.BuiltInType == BuiltInType.Enumeration)
                    {
                        // Simple-typed enumerations are written as Int32 by WriteEnumValue and
                        // skip the built-in type check below.
                        WriteEnumValue(encoder, field, value);
                        break;
                    }

                    // must have the a value with the correct type.
                    if (!value.IsNull && (value.DataType != genericType.BuiltInType) && (genericType.BuiltInType != BuiltInType.Variant) && !IsByteArrayAsByteString(field, value))
                    {
                        // Variant fields skip the type check; every other simple field needs the
                        // exact built-in type, or a ByteString for a Byte array.
                        throw new StatusException(StatusCodes.BadDataEncodingInvalid, "The value for field {0} cannot be converted to an simple type.", field.Name);
                    }

                    // encode scalars.
                    if (field.ValueRank < 0)
                    {
                        // A Null scalar is replaced with the built-in type's default so that the
                        // cast below has a value to unbox; a Null Int32 field is written as 0.
                        if (value.IsNull)
                        {
                            value = TypeUtils.GetDefaultValue(genericType.BuiltInType);
                        }

                        // Each case unboxes to the exact CLR type the writer expects; the type
                        // check above ensures the Variant's type matches the field's type, so
                        // these casts line up.
                        switch (genericType.BuiltInType)
                        {
                            case BuiltInType.Boolean:
                            {
                                encoder.WriteBoolean(field.Name, (bool)value.Value);
                                return;
                            }

                            case BuiltInType.SByte:
                            {
                                encoder.WriteSByte(field.Name, (sbyte)value.Value);
                                return;
                            }

                            case BuiltInType.Byte:
                            {
                                encoder.WriteByte(field.Name, (byte)value.Value);
                                return;
                            }

                            case BuiltInType.Int16:
                            {
                                encoder.WriteInt16(field.Name, (short)value.Value);
                                return;
                            }

                            case BuiltInType.UInt16:
                            {
                                encoder.WriteUInt16(field.Name, (ushort)value.Value);
                                return;
                            }

                            case BuiltInType.Int32:
                            {
                                encoder.WriteInt32(field.Name, (int)value.Value);
                                return;
                            }

                            case BuiltInType.UInt32:
                            {
                                encoder.WriteUInt32(field.Name, (uint)value.Value);
                                return;
                            }

                            case BuiltInType.Int64:
                            {
                                encoder.WriteInt64(field.Name, (long)value.Value);
                                return;
                            }

                            case BuiltInType.UInt64:
                            {
                                encoder.WriteUInt64(field.Name, (ulong)value.Value);
                                return;
                            }

                            case BuiltInType.Float:
                            {
                                encoder.WriteFloat(field.Name, (float)value.Value);
                                return;
                            }

                            case BuiltInType.Double:
                            {
                                encoder.WriteDouble(field.Name, (double)value.Value);
                                return;
                            }

                            case BuiltInType.String:
                            {
                                encoder.WriteString(field.Name, (string)value.Value);
                                return;
                            }

                            case BuiltInType.DateTime:
                            {
                                encoder.WriteDateTime(field.Name, (DateTime)value.Value);
                                return;
                            }

                            case BuiltInType.Guid:
                            {
                                encoder.WriteGuid(field.Name, (Uuid)value.Value);
                                return;
                            }

                            case BuiltInType.ByteString:
                            {
                                encoder.WriteByteString(field.Name, (byte[])value.Value);
                                return;
                            }

                            case BuiltInType.XmlElement:
                            {
                                encoder.WriteXmlElement(field.Name, (XmlString)value.Value);
                                return;
                            }

                            case BuiltInType.NodeId:
                            {
                                encoder.WriteNodeId(field.Name, (NodeId)value.Value);
                                return;
                            }

                            case BuiltInType.ExpandedNodeId:
                            {
                                encoder.WriteExpandedNodeId(field.Name, (ExpandedNodeId)value.Value);
                                return;
                            }

                            case BuiltInType.StatusCode:
                            {
                                encoder.WriteStatusCode(field.Name, (StatusCode)value.Value);
                                return;
                            }

                            case BuiltInType.QualifiedName:
                            {
                                encoder.WriteQualifiedName(field.Name, (QualifiedName)value.Value);
                                return;
                            }

                            case BuiltInType.LocalizedText:
                            {
                                encoder.WriteLocalizedText(field.Name, (LocalizedText)value.Value);
                                return;
                            }

                            case BuiltInType.ExtensionObject:
                            {
                                encoder.WriteExtensionObject(field.Name, (ExtensionObject)value.Value);
                                return;
                            }

                            case BuiltInType.DataValue:
                            {
                                return;
                            }

                            case BuiltInType.Variant:
                            {
                                // A Variant field writes the whole Variant, type tag included.
                                encoder.WriteVariant(field.Name, value);
                                return;
                            }
                        }
                    }

                    // encode arrays.
                    else
                    {
                        // Array fields cast the Variant's value to an IList of the element type; a
                        // Null value gives a null list to the writer.
                        switch (genericType.BuiltInType)
                        {
                            case BuiltInType.Boolean:
                            {
                                encoder.WriteBooleanArray(field.Name, (IList<bool>)value.Value);
                                return;
                            }

                            case BuiltInType.SByte:
                            {
                                encoder.WriteSByteArray(field.Name, (IList<sbyte>)value.Value);
                                return;
                            }

                            case BuiltInType.Byte:
                            {
                                // A ByteString given for a Byte array arrives here as byte[],
                                // which is an IList<byte>, so the same cast covers both forms.
                                encoder.WriteByteArray(field.Name, (IList<byte>)value.Value);
                                return;
                            }

                            case BuiltInType.Int16:
                            {
                                encoder.WriteInt16Array(field.Name, (IList<short>)value.Value);
                                return;
                            }

                            case BuiltInType.UInt16:
                            {
                                encoder.WriteUInt16Array(field.Name, (IList<ushort>)value.Value);
                                return;
                            }

                            case BuiltInType.Int32:
                            {
                                encoder.WriteInt32Array(field.Name, (IList<int>)value.Value);
                                return;
                            }

                            case BuiltInType.UInt32:
                            {
                                encoder.WriteUInt32Array(field.Name, (IList<uint>)value.Value);
                                return;
                            }

                            case BuiltInType.Int64:
                            {
                                encoder.WriteInt64Array(field.Name, (IList<long>)value.Value);
                                return;
                            }

                            case BuiltInType.UInt64:
                            {
                                encoder.WriteUInt64Array(field.Name, (IList<ulong>)value.Value);
                                return;
                            }

                            case BuiltInType.Float:
                            {
                                encoder.WriteFloatArray(field.Name, (IList<float>)value.Value);
                                return;
                            }

                            case BuiltInType.Double:
                            {
                                encoder.WriteDoubleArray(field.Name, (IList<double>)value.Value);
                                return;
                            }

                            case BuiltInType.String:
                            {
                                encoder.WriteStringArray(field.Name, (IList<string>)value.Value);
                                return;
                            }

                            case BuiltInType.DateTime:
                            {
                                encoder.WriteDateTimeArray(field.Name, (IList<DateTime>)value.Value);
                                return;
                            }

                            case BuiltInType.Guid:
                            {
                                encoder.WriteGuidArray(field.Name, (IList<Uuid>)value.Value);
                                return;
                            }

                            case BuiltInType.ByteString:
                            {
                                encoder.WriteByteStringArray(field.Name, (IList<byte[]>)value.Value);
                                return;
                            }

                            case BuiltInType.XmlElement:
                            {
                                encoder.WriteXmlElementArray(field.Name, (IList<XmlString>)value.Value);
                                return;
                            }

                            case BuiltInType.NodeId:
                            {
                                encoder.WriteNodeIdArray(field.Name, (IList<NodeId>)value.Value);
                                return;
                            }

                            case BuiltInType.ExpandedNodeId:
                            {
                                encoder.WriteExpandedNodeIdArray(field.Name, (IList<ExpandedNodeId>)value.Value);
                                return;
                            }

                            case BuiltInType.StatusCode:
                            {
                                encoder.WriteStatusCodeArray(field.Name, (IList<StatusCode>)value.Value);
                                return;
                            }

                            case BuiltInType.QualifiedName:
                            {
                                encoder.WriteQualifiedNameArray(field.Name, (IList<QualifiedName>)value.Value);
                                return;
                            }

                            case BuiltInType.LocalizedText:
                            {
                                encoder.WriteLocalizedTextArray(field.Name, (IList<LocalizedText>)value.Value);
                                return;
                            }

                            case BuiltInType.ExtensionObject:
                            {
                                encoder.WriteExtensionObjectArray(field.Name, (IList<ExtensionObject>)value.Value);
                                return;
                            }

                            case BuiltInType.DataValue:
                            {
                                return;
                            }

                            case BuiltInType.Variant:
                            {
                                encoder.WriteVariantArray(field.Name, (IList<Variant>)value.Value);
                                return;
                            }
                        }
                    }

                    // Built-in types without a case above write nothing for this field.
                    return;
                }

                // encode an enumerated type.
                case GenericDataTypeClass.Enumeration:
                {
                    // Declared enumerations, like simple-typed ones, are written as Int32 by
                    // WriteEnumValue.
                    WriteEnumValue(encoder, field, value);
                    return;
                }

                // encode a structure.
                case GenericDataTypeClass.Structure:
                case GenericDataTypeClass.Union:
                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    var genericType = (GenericStructureDataType)field.TypeDescription;

                    // A Null nested value is written as a default instance of the field's type, or
                    // as an empty array for array fields, so the stream always carries the field.
                    if (value.IsNull)
                    {
                        if (field.ValueRank < 0)
                        {
                            WriteDynamicEncodeable(encoder, field.Name, new ComplexObject(genericType), genericType);
                        }
                        else
                        {
                            WriteDynamicEncodeableArray(encoder, field.Name, new List<ComplexObject>(), genericType);
                        }
                    }
                    else
                    {
                        // Nested values must be extension objects; anything else can't be
                        // converted to a structure.
                        if (value.DataType != BuiltInType.ExtensionObject)
                        {
                            throw new StatusException(StatusCodes.BadDataEncodingInvalid, "The value for field {0} cannot be converted to a structure.", field.Name);
                        }

                        // An ArrayLength below zero marks a scalar extension object.
                        if (value.ArrayLength < 0)
                        {
                            var extensionObject = (ExtensionObject)value.Value;

                            // Only an extension object whose body is an already decoded
                            // ComplexObject can be written; other encodings or body types are
                            // rejected.
                            if (extensionObject.Encoding != ExtensionObjectEncoding.EncodeableObject || !(extensionObject.Body is ComplexObject complexObject))
                            {
                                throw new StatusException(StatusCodes.BadDataEncodingInvalid, "The value for field {0} cannot be converted to a structure.", field.Name);
                            }

                            WriteDynamicEncodeable(encoder, field.Name, complexObject, genericType);
                        }
                        else
                        {
                            // An array must convert to ComplexObject[]; a null result from
                            // GetValue means it could not.
                            var complexObjects = value.GetValue<ComplexObject[]>(null);

                            if (complexObjects == null)
                            {
                                throw new StatusException(StatusCodes.BadDataEncodingInvalid, "The value for field {0} cannot be converted to a structure.", field.Name);
                            }

                            WriteDynamicEncodeableArray(encoder, field.Name, complexObjects, genericType);
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Gives the initial value for a scalar field. Structures get a defaulted nested instance,
        /// which in turn builds its own defaults. Option sets are not handled and throw.
        /// </summary>
        private static Variant GetDefaultValue(GenericStructureDataTypeField field)
        {
            switch (field.TypeDescription.TypeClass)
            {
                case GenericDataTypeClass.Simple:
                {
                    return TypeUtils.GetDefaultValue(((GenericSimpleDataType)field.TypeDescription).BuiltInType);
                }

                case GenericDataTypeClass.Enumeration:
                {
                    // Enumerations default to Int32 0, the type CheckDataType and WriteEnumValue
                    // expect.
                    return 0;
                }

                case GenericDataTypeClass.Structure:
                case GenericDataTypeClass.Union:
                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    // The nested object's own SetType fills its defaults, so building a default
                    // recurses through all nested structure fields.
                    return new Variant(new ComplexObject((GenericStructureDataType)field.TypeDescription));
                }
            }

            throw new ArgumentOutOfRangeException(string.Format("The type class {0} is not valid!", field.TypeDescription.TypeClass));
        }

        /// <summary>
        /// True only when a scalar ByteString is given for a one-dimensional Byte array field;
        /// EncodeField uses it to let that pair through its rank and type checks.
        /// </summary>
        private static bool IsByteArrayAsByteString(GenericStructureDataTypeField field, Variant value)
        {
            return ((field.TypeDescription is GenericSimpleDataType genericType) &&
                    ((genericType.BuiltInType == BuiltInType.Byte) && (field.ValueRank == 1) &&
                     ((value.ValueRank == -1) && (value.DataType == BuiltInType.ByteString))));
        }

        /// <summary>
        /// Writes a nested structure as an encodeable of type ComplexObject, using a new default
        /// instance of genericType when value is null.
        /// </summary>
        private static void WriteDynamicEncodeable(IEncoder encoder, string fieldName, ComplexObject value, GenericStructureDataType genericType)
        {
            if (genericType == null)
            {
                throw new ArgumentNullException(nameof(genericType));
            }

            if (value == null)
            {
                value = new ComplexObject(genericType);
            }

            encoder.WriteEncodeable(fieldName, value, typeof(ComplexObject));
        }

        /// <summary>
        /// Writes a list of nested structures, replacing each null element with a default instance
        /// of genericType so the array keeps its length.
        /// </summary>
        private static void WriteDynamicEncodeableArray(IEncoder encoder, string fieldName,
            IEnumerable<ComplexObject> arrayField, GenericStructureDataType genericType)
        {
            if (genericType == null)
            {
                throw new ArgumentNullException(nameof(genericType));
            }

            // Create an array of ComplexObject.
            var encodeables = arrayField
                .Select(o => o ?? new ComplexObject(genericType))
                .Cast<IEncodeable>()
                .ToArray();

            encoder.WriteEncodeableArray(fieldName, encodeables, typeof(ComplexObject));
        }

        /// <summary>
        /// Enumerations are written as Int32. For a Null value, ArrayLength chooses between writing
        /// 0 as a scalar and writing a null Int32 array.
        /// </summary>
        private static void WriteEnumValue(IEncoder encoder, GenericStructureDataTypeField field, Variant value)
        {
            if (value.IsNull)
            {
                if (value.ArrayLength < 0)
                {
                    encoder.WriteInt32(field.Name, 0);
                }
                else
                {
                    encoder.WriteInt32Array(field.Name, null);
                }

                return;
            }

            // Values that are not Int32 are rejected rather than converted; a UInt32 enumeration
            // value fails here.
            if (value.DataType != BuiltInType.Int32)
            {
                throw new StatusException(StatusCodes.BadDataEncodingInvalid, "The value for field " + field.Name + " cannot be converted to an enumeration.");
            }

            if (value.ArrayLength < 0)
            {
                encoder.WriteInt32(field.Name, (int)value.Value);
            }
            else
            {
                encoder.WriteInt32Array(field.Name, (IList<int>)value.Value);
            }
        }

        /// <summary>
        /// Records the field's slot index in the name map and, for scalar fields only, puts a
        /// default value in that slot. The slot must already exist or be next in line: with 3
        /// slots, index 3 appends, index 1 replaces and index 5 throws.
        /// </summary>
        private void AddFieldDefaultValue(GenericStructureDataTypeField field, int index)
        {
            nameDictionary[field.Name] = index;

            // can't do anything else unless the field is a scalar.
            if (field.ValueRank >= 0)
            {
                // Array fields are named but keep whatever the slot holds, which SetType leaves as
                // Null.
                return;
            }

            if (index == values.Count)
            {
                values.Add(GetDefaultValue(field));
            }
            else if (index < values.Count)
            {
                values[index] = GetDefaultValue(field);
            }
            else
            {
                throw new ArgumentOutOfRangeException(string.Format("The index {0} for field {1} is not valid!", index, field.Name));
            }
        }

        /// <summary>
        /// Reads one field from the decoder according to its declared type and rank. For built-in
        /// types without a case, currentValue is returned unchanged, so the caller's default
        /// survives and nothing is read from the stream.
        /// </summary>
        private Variant DecodeField(IDecoder decoder, GenericStructureDataTypeField field, Variant currentValue)
        {
            // Local helper that reads a Byte array and stores it in a fresh Variant through
            // setByteArray rather than through a Variant constructor.
            Variant DecodeByteArray(string fieldName)
            {
                var result = default(Variant);
                result.setByteArray(decoder.ReadByteArray(fieldName));
                return result;
            }

            switch (field.TypeDescription.TypeClass)
            {
                case GenericDataTypeClass.Simple:
                {
                    var genericType = (GenericSimpleDataType)field.TypeDescription;

                    // read a scalar value.
                    if (field.ValueRank < 0)
                    {
                        // Scalars are returned directly; the Variant conversions turn each read
                        // value into a Variant.
                        switch (genericType.BuiltInType)
                        {
                            case BuiltInType.Boolean:
                                return decoder.ReadBoolean(field.Name);
                            case BuiltInType.SByte:
                                return decoder.ReadSByte(field.Name);
                            case BuiltInType.Byte:
                                return decoder.ReadByte(field.Name);
                            case BuiltInType.Int16:
                                return decoder.ReadInt16(field.Name);
                            case BuiltInType.UInt16:
                                return decoder.ReadUInt16(field.Name);
                            case BuiltInType.Int32:
                                return decoder.ReadInt32(field.Name);
                            case BuiltInType.UInt32:
                                return decoder.ReadUInt32(field.Name);
                            case BuiltInType.Int64:
                                return decoder.ReadInt64(field.Name);
                            case BuiltInType.UInt64:
                                return decoder.ReadUInt64(field.Name);
                            case BuiltInType.Float:
                                return decoder.ReadFloat(field.Name);
                            case BuiltInType.Double:
                                return decoder.ReadDouble(field.Name);
                            case BuiltInType.String:
                                return decoder.ReadString(field.Name);
                            case BuiltInType.DateTime:
                                return decoder.ReadDateTime(field.Name);
                            case BuiltInType.Guid:
                                return decoder.ReadGuid(field.Name);
                            case BuiltInType.ByteString:
                                return decoder.ReadByteString(field.Name);
                            case BuiltInType.XmlElement:
                                return decoder.ReadXmlElement(field.Name);
                            case BuiltInType.NodeId:
                                return decoder.ReadNodeId(field.Name);
                            case BuiltInType.ExpandedNodeId:
                                return decoder.ReadExpandedNodeId(field.Name);
                            case BuiltInType.StatusCode:
                                return decoder.ReadStatusCode(field.Name);
                            case BuiltInType.QualifiedName:
                                return decoder.ReadQualifiedName(field.Name);
                            case BuiltInType.LocalizedText:
                                return decoder.ReadLocalizedText(field.Name);
                            case BuiltInType.ExtensionObject:
                                return decoder.ReadExtensionObject(field.Name);
                            case BuiltInType.Variant:
                                return decoder.ReadVariant(field.Name);
                            case BuiltInType.Null:
                            default:
                                return currentValue; // don't know how to decode, just keep the value.
                        }
                    }
                    // read an array value.
                    else
                    {
                        switch (genericType.BuiltInType)
                        {
                            case BuiltInType.Boolean:
                                return new Variant(decoder.ReadBooleanArray(field.Name));
                            case BuiltInType.SByte:
                                return new Variant(decoder.ReadSByteArray(field.Name));
                            case BuiltInType.Byte:
                                // Byte arrays go through the local helper instead of the Variant
                                // constructor used for the other element types.
                                return DecodeByteArray(field.Name);
                            case BuiltInType.Int16:
                                return new Variant(decoder.ReadInt16Array(field.Name));
                            case BuiltInType.UInt16:
                                return new Variant(decoder.ReadUInt16Array(field.Name));
                            case BuiltInType.Int32:
                                return new Variant(decoder.ReadInt32Array(field.Name));
                            case BuiltInType.UInt32:
                                return new Variant(decoder.ReadUInt32Array(field.Name));
                            case BuiltInType.Int64:
                                return new Variant(decoder.ReadInt64Array(field.Name));
                            case BuiltInType.UInt64:
                                return new Variant(decoder.ReadUInt64Array(field.Name));
                            case BuiltInType.Float:
                                return new Variant(decoder.ReadFloatArray(field.Name));
                            case BuiltInType.Double:
                                return new Variant(decoder.ReadDoubleArray(field.Name));
                            case BuiltInType.String:
                                return new Variant(decoder.ReadStringArray(field.Name));
                            case BuiltInType.DateTime:
                                return new Variant(decoder.ReadDateTimeArray(field.Name));
                            case BuiltInType.Guid:
                                return new Variant(decoder.ReadGuidArray(field.Name));
                            case BuiltInType.ByteString:
                                return new Variant(decoder.ReadByteStringArray(field.Name));
                            case BuiltInType.XmlElement:
                                return new Variant(decoder.ReadXmlElementArray(field.Name));
                            case BuiltInType.NodeId:
                                return new Variant(decoder.ReadNodeIdArray(field.Name));
                            case BuiltInType.ExpandedNodeId:
                                return new Variant(decoder.ReadExpandedNodeIdArray(field.Name));
                            case BuiltInType.StatusCode:
                                return new Variant(decoder.ReadStatusCodeArray(field.Name));
                            case BuiltInType.QualifiedName:
                                return new Variant(decoder.ReadQualifiedNameArray(field.Name));
                            case BuiltInType.LocalizedText:
                                return new Variant(decoder.ReadLocalizedTextArray(field.Name));
                            case BuiltInType.ExtensionObject:
                                return new Variant(decoder.ReadExtensionObjectArray(field.Name));
                            case BuiltInType.Variant:
                                return new Variant(decoder.ReadVariantArray(field.Name));
                            case BuiltInType.Null:
                            default:
                                return currentValue; // don't know how to decode, just keep the value.
                        }
                    }
                }

                // decode an enumerated type.
                case GenericDataTypeClass.Enumeration:
                {
                    // Enumerations are read as Int32, as an array when the field has a value rank
                    // of 0 or more.
                    if (field.ValueRank >= 0)
                    {
                        return new Variant(decoder.ReadInt32Array(field.Name));
                    }
                    return (Variant)decoder.ReadInt32(field.Name);
                }

                // decode a structure.
                case GenericDataTypeClass.Structure:
                case GenericDataTypeClass.Union:
                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    // Nested structures are read with the field's own structure definition, so
                    // decoding recurses into the nested fields.
                    if (field.ValueRank < 0)
                    {
                        return new Variant(decoder.ReadGenericEncodeable(field.Name, (GenericStructureDataType)field.TypeDescription));
                    }

                    return new Variant(decoder.ReadGenericEncodeableArray(field.Name, (GenericStructureDataType)field.TypeDescription));
                }
            }

            // Type classes without a case here read nothing from the stream and yield Null.
            return Variant.Null;
        }

        /// <summary>
        /// Resets the object to a definition: clears values and the name map, then builds one slot
        /// per field with defaults for scalar fields. Unions and optional-field structures reserve
        /// slot 0 for a UInt32 control value that starts at 0.
        /// </summary>
        private void SetType(GenericStructureDataType dataType)
        {
            this.TypeDefinition = dataType;
            this.values.Clear();
            this.nameDictionary.Clear();

            if (TypeDefinition == null)
            {
                return;
            }

            // An empty definition leaves values and the name map empty.
            if (TypeDefinition.Count == 0)
            {
                return;
            }

            switch (this.TypeDefinition.TypeClass)
            {
                // add default values for each field.
                case GenericDataTypeClass.Structure:
                {
                    // add default values for each of the fields.
                    for (int ii = 0; ii < this.TypeDefinition.Count; ii++)
                    {
                        // The Null is appended first so that AddFieldDefaultValue finds an
                        // existing slot to replace; array fields keep the Null.
                        this.values.Add(Variant.Null);
                        this.AddFieldDefaultValue(this.TypeDefinition[ii], ii);
                    }

                    break;
                }

                // add encoding mask and null values for each field.
                case GenericDataTypeClass.StructureWithOptionalFields:
                {
                    // add the encoding mask.
                    this.values.Add(new Variant((uint)0));

                    // add empty field.
                    for (int ii = 1; ii < this.TypeDefinition.Count; ii++)
                    {
                        // Every field after the mask starts as Null; the mask field itself is not
                        // put in the name map, so it is reached through EncodingMask or index 0
                        // only.
                        this.values.Add(Variant.Null);

                        var field = this.TypeDefinition[ii];

                        // Mandatory fields get defaults, while optional fields are only named and
                        // stay Null, in line with the mask of 0 stored above.
                        if (dataType is GenericOptionalFieldListDataType genericType && (!genericType.IsFieldOptional(field.Name)))
                        {
                            this.AddFieldDefaultValue(field, ii);
                        }
                        else
                        {
                            this.nameDictionary[field.Name] = ii;
                        }
                    }

                    break;
                }

                // Enumeration and simple definitions have no fields, so no slots are built.
                case GenericDataTypeClass.Enumeration:
                case GenericDataTypeClass.Simple:
                {
                    break;
                }

                // add switch value and null value for each field.
                case GenericDataTypeClass.Union:
                {
                    // add the switch value.
                    this.values.Add(new Variant((uint)0));

                    // add empty field.
                    for (int ii = 1; ii < this.TypeDefinition.Count; ii++)
                    {
                        // Union fields after the switch value all start as Null, so a new union
                        // selects no field until a field or SwitchValue is written.
                        this.values.Add(Variant.Null);

                        var field = this.TypeDefinition[ii];
                        // Only fields from index 1 are named, so the switch field can't be reached
                        // through the string indexer; use SwitchValue or index 0.
                        this.nameDictionary[field.Name] = ii;
                    }

                    break;
                }
            }
        }
        #endregion
    }
}
