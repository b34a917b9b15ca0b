/*
 * Binds one element of a KRL array variable and decides which child bindings it exposes. A
 * structure generic type gives field bindings, an encodeable source type gives property bindings,
 * and anything else gives none. Field bindings for fixed-length strings carry their declared
 * length. The ProIP CallerStack property is routed to the call-stack array binding.
 */
using System;
using System.Linq;
using System.Reflection;

using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.DataInfo;

using Landalia.UaLandaliaRobotics;

using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings
{
	internal class KrlArrayElementBinding : ArrayElementBinding
	{
		public KrlArrayElementBinding(VariableBinding variableVariableBinding, uint[] index) : base(variableVariableBinding, index, "")
		{
		}

		/// <inheritdoc />
		public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
		{
			if(parentVariableTypeId == null)
			{
				throw new ArgumentNullException(nameof(parentVariableTypeId));
			}

			if(this.ExposesItsElements == false)
			{
				return Array.Empty<VariableBinding>();
			}

			// The structure check comes first, so a generic structure type wins even when the
			// source type is also encodeable.
			if(this.GenericOpcType?.TypeClass == GenericDataTypeClass.Structure)
			{
				return GetFieldBindings(this.GenericOpcType).ToArray();
			}

			return typeof(IEncodeable).IsAssignableFrom(this.SourceDataType)
				? GetPropertyBindings(this.SourceDataType).ToArray()
				: Array.Empty<VariableBinding>();
		}

		/// <inheritdoc />
		protected override FieldElementBinding CreateFieldElementBinding(GenericStructureDataTypeField field)
		{
			// The type definition is taken from whichever of the two inner info kinds is present;
			// any other kind leaves it null and yields a plain field binding.
			var variableInfo = (InnerVariableInfo as KrlVariableBinding)?.TypeDefinition ?? (InnerVariableInfo as KrlVariableDataInfo)?.TypeDefinition;
			// Here the length is keyed by the bare field name: FieldLength["NAME"] = 24 gives a
			// binding named "NAME[]" with length 24, while a missing entry or zero keeps the plain
			// binding.
			if(variableInfo is KrlTypeDefinitionStruc ts1 && field.TypeDescription is GenericSimpleDataType fty && fty.BuiltInType == BuiltInType.String && ts1.FieldLength.TryGetValue(field.Name, out var fieldLen) && fieldLen > 0)
			{
				return new KrlFieldElementBinding(this, field, field.Name + "[]", (int)fieldLen);
			}

			return new KrlFieldElementBinding(this, field);
		}

		/// <inheritdoc />
		protected override PropertyElementBinding CreatePropertyElementBinding(PropertyInfo propertyInfo)
		{
			// Only the CallerStack property declared on ProIP gets the ten-slot call-stack
			// binding; every other property gets a KRL property binding.
			return propertyInfo.DeclaringType == typeof(ProIP) && "CallerStack"==propertyInfo.Name ? new CallStackArrayBinding(this, propertyInfo) : new KrlPropertyElementBinding(this, propertyInfo);
		}
	}
}
