/*
 * Extends the generic variable binding for KRL variables and picks element bindings from the KRL
 * variable info it wraps. Signals expose only parameter bindings (IsInput, StartIndex and Length)
 * read from their signal declaration. A single index on byte-like values gets a bit-array element
 * binding. Other values offer a "RawValue" element and translate KRL element addresses into
 * property names before deferring to the base. GetElementBindings lists child bindings for
 * browsing, choosing between array, structure-field and encodeable-property bindings by source
 * type and parent type id. The factory overrides supply KRL-specific array, field and property
 * bindings to the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using NormeTra.UaBase;
using Landalia.UaLandaliaRobotics;
using VariableTypeIds = Landalia.UaLandaliaRobotics.VariableTypeIds;

namespace TorteRen.Framework.Components.KSS.KrlVariables
{
    public class KrlVariableBinding : VariableBinding
    {
        public KrlVariableBinding(KrlVariableDataInfo variableInfo) : base(variableInfo)
        {
        }

        /// <summary>
        /// These casts require InnerVariableInfo to be a KrlVariableDataInfo;
        /// KrlVariableDataInfo.CreateBinding passes itself, so bindings it creates meet this.
        /// </summary>
        private bool IsSignal => ((KrlVariableDataInfo) InnerVariableInfo).IsSignal;
        private IKrlDefinition Declaration => ((KrlVariableDataInfo) InnerVariableInfo).Declaration;
        public KrlTypeDefinition TypeDefinition => ((KrlVariableDataInfo) InnerVariableInfo).TypeDefinition;

        public override VariableBinding GetElementBinding(string elementPath, uint[] arrayIndex)
        {
            // This check runs before the signal check, so a single index on a byte[], ByteString
            // or BitArray source returns a bit-array element binding for that index even when the
            // variable is a signal.
            if(arrayIndex.Length == 1)
            {
                if(SourceDataType == typeof(byte[]) || SourceDataType == typeof(ByteString) ||
                   SourceDataType == typeof(BitArray))
                {
                    return new KrlBitArrayElementBinding(this, arrayIndex[0]);
                }
            }

            // Signals answer only the three parameter names, matched case-sensitively; any other
            // path returns null, which KrlVariableDataInfo.CreateBinding replaces with the
            // whole-variable binding.
            if(IsSignal)
            {
                var signalDeclaration = (KrlSignalDeclaration) Declaration;
                var clock = new DateTimeClock();
                return elementPath switch
                {
                    "IsInput" => new SignalParameterBinding(this, elementPath, signalDeclaration.IsInput, clock),
                    "StartIndex" => new SignalParameterBinding(this, elementPath, (ushort) signalDeclaration.StartIndex,
                        clock),
                    "Length" => new SignalParameterBinding(this, elementPath, (ushort) signalDeclaration.Length, clock),
                    _ => null
                };
            }

            // The null-conditional call with "== true" lets a null path skip this test; "RawValue"
            // matches in any letter case, so "rawvalue" also works.
            if(elementPath?.Equals("RawValue", StringComparison.OrdinalIgnoreCase) == true)
            {
                return new RawValueBinding(this);
            }

            // The KRL address is rewritten against the source type first, so the base looks up the
            // property name rather than the KRL spelling.
            elementPath = StructHelper.TranslateKrlAddressToPropertyName(elementPath, SourceDataType);
            return base.GetElementBinding(elementPath, arrayIndex);
        }

        public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
        {
            if(parentVariableTypeId == null)
            {
                throw new ArgumentNullException(nameof(parentVariableTypeId));
            }

            if(!ExposesItsElements)
            {
                return Array.Empty<VariableBinding>();
            }

            var bindingList = new List<VariableBinding>();

            if(IsSignal)
            {
                var signalDeclaration = (KrlSignalDeclaration) Declaration;
                var clock = new DateTimeClock();

                bindingList.Add(new SignalParameterBinding(this, "IsInput", signalDeclaration.IsInput, clock));
                bindingList.Add(new SignalParameterBinding(this, "StartIndex", (ushort) signalDeclaration.StartIndex,
                    clock));

                // Length is added only under a digital signal parent, so binary and analog signal
                // types get just IsInput and StartIndex.
                if(parentVariableTypeId == VariableTypeIds.SignalDigitalVariableType)
                {
                    bindingList.Add(new SignalParameterBinding(this, "Length", (ushort) signalDeclaration.Length,
                        clock));
                }
            }
            else
            {
                VariableBinding[] variableBindings;
                // Precedence matters: arrays use the base listing even when their element type is
                // a structure; structure fields are listed only under BaseDataVariableType;
                // encodeables get property bindings plus engineering units; everything else falls
                // back to the base.
                if(Dimensions.Length > 0)
                {
                    variableBindings = base.GetElementBindings(parentVariableTypeId);
                }
                else if(GenericOpcType?.TypeClass == GenericDataTypeClass.Structure &&
                        parentVariableTypeId == NormeTra.UaBase.VariableTypeIds.BaseDataVariableType)
                {
                    variableBindings = GetFieldBindings(GenericOpcType).ToArray();
                }
                else if(typeof(IEncodeable).IsAssignableFrom(SourceDataType))
                {
                    var propertyBindings = GetPropertyBindings(SourceDataType).ToList();
                    variableBindings = AddEngineeringUnits(SourceDataType, parentVariableTypeId, propertyBindings)
                        .ToArray();
                }
                else
                {
                    variableBindings = base.GetElementBindings(parentVariableTypeId);
                }

                bindingList.AddRange(variableBindings);

                // RawValue is appended for arrays, encodeables, enums and generic structure or
                // enumeration types, so a plain scalar such as an int gets no RawValue child.
                if(Dimensions.Length > 0 || typeof(IEncodeable).IsAssignableFrom(SourceDataType) ||
                   SourceDataType.IsEnum || GenericOpcType is GenericStructureDataType ||
                   GenericOpcType is GenericEnumeratedDataType)
                {
                    bindingList.Add(new RawValueBinding(this));
                }
            }

            return bindingList.ToArray();
        }

        [NotNull]
        protected override ArrayElementBinding CreateArrayElementBinding(uint[] index)
        {
            // BrowseName must contain '[': the prefix before it is kept and the index joined with
            // a trailing comma, so BrowseName "NAME[]" with index {2} yields "NAME[2,]".
            if(SourceDataType == typeof(string[]))
            {
                var startBracket = BrowseName.IndexOf('[');
                var prefix = BrowseName.Substring(0, startBracket);
                return new ArrayElementBinding(this, index, prefix + "[" + string.Join(",", index) + ",]");
            }

            return new KrlArrayElementBinding(this, index);
        }

        [NotNull]
        protected override FieldElementBinding CreateFieldElementBinding(
            [NotNull] GenericStructureDataTypeField field)
        {
            // Only fields with a positive recorded length get the "Name[]" path and that length,
            // e.g. a field "TEXT" with length 20 gives "TEXT[]" and 20; all other fields get a
            // null path and -1.
            var typeDefinitionStruct = TypeDefinition as KrlTypeDefinitionStruc;
            if(typeDefinitionStruct != null &&
               typeDefinitionStruct.FieldLength.TryGetValue(field.Name, out var length) && length > 0)
            {
                return new KrlFieldElementBinding(this, field, $"{field.Name}[]", (int) length);
            }

            return new KrlFieldElementBinding(this, field, null, -1);
        }

        [NotNull]
        protected override PropertyElementBinding CreatePropertyElementBinding(PropertyInfo propertyInfo)
        {
            // Only the CallerStack property declared on ProIP gets a call-stack array binding;
            // every other property, including a CallerStack declared elsewhere, gets a KRL
            // property binding.
            if(propertyInfo.DeclaringType == typeof(ProIP) && "CallerStack" == propertyInfo.Name)
            {
                return new CallStackArrayBinding(this, propertyInfo);
            }

            return new KrlPropertyElementBinding(this, propertyInfo);
        }
    }
}
