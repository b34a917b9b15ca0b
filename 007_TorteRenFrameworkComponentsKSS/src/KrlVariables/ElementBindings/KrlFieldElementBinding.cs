/*
 * Binds one field of a KRL structure value, adding KRL specifics to the generic field binding.
 * Incoming element paths are translated from KRL addressing to property names before the base
 * lookup. Children are chosen by the field's generic type. String fields of nested structures look
 * up the nearest KRL struct definition along the inner-info chain to pick up a declared fixed
 * length, and ProIP CallerStack goes to the call-stack array binding.
 */
using System;
using System.Linq;
using System.Reflection;

using TorteRen.Framework.Binding;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.DataInfo;

using Landalia.UaLandaliaRobotics;

using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings
{
	internal class KrlFieldElementBinding : FieldElementBinding
	{
		public KrlFieldElementBinding(VariableBinding parentVariableBinding, GenericStructureDataTypeField fieldInfo, string name = null, int length = -1) : base(parentVariableBinding, fieldInfo, name, length)
		{

		}

		/// <inheritdoc />
		public override VariableBinding GetElementBinding(string elementPath, uint[] arrayIndex)
		{
			// The base lookup works on property names, so the KRL form of the path is translated
			// first.
			var path = StructHelper.TranslateKrlAddressToPropertyName(elementPath, this.SourceDataType);
			return base.GetElementBinding(path, arrayIndex);
		}

		/// <inheritdoc />
		public override VariableBinding[] GetElementBindings(ExpandedNodeId parentVariableTypeId)
		{
			if(parentVariableTypeId == null)
			{
				throw new ArgumentNullException(nameof(parentVariableTypeId));
			}

			if (this.ExposesItsElements == false)
			{
				return Array.Empty<VariableBinding>();
			}

			// An ExtensionObject simple type and the fallback both expose properties when the
			// source type is encodeable; a generic structure exposes its fields; anything else has
			// no children.
			return (this.GenericOpcType switch {
				GenericSimpleDataType {BuiltInType:BuiltInType.ExtensionObject} when typeof(IEncodeable).IsAssignableFrom(this.SourceDataType) => GetPropertyBindings(this.SourceDataType),
				GenericStructureDataType gt => GetFieldBindings(gt),
				_ => typeof(IEncodeable).IsAssignableFrom(this.SourceDataType) ? GetPropertyBindings(this.SourceDataType) : Array.Empty<VariableBinding>(),
			}).ToArray();
		}

		/// <inheritdoc />
		protected override FieldElementBinding CreateFieldElementBinding(GenericStructureDataTypeField field)
		{
			// Only string fields can carry a declared length, so every other field gets a plain
			// binding without walking the info chain.
			if (!(field.TypeDescription is GenericSimpleDataType fty && fty.BuiltInType == BuiltInType.String))
			{
				return new KrlFieldElementBinding(this, field);
			}

			var variableInfo = GetInnerVariableInfo();
			// The key prefix is this field's own type name, because a nested field's length is
			// stored under its containing type.
			var ostName = this.FieldInfo.TypeDescription.Name.Name;
			// Walks inward through the inner variable infos until one carries a KRL struct
			// definition; an info that returns itself ends the chain, and the string field then
			// gets no binding (null).
			while (true)
			{
				switch(variableInfo)
				{
					case KrlVariableBinding vinfo1 when vinfo1.TypeDefinition is KrlTypeDefinitionStruc td1:
						return CreateFieldElementBinding(field, td1, ostName);
					case KrlVariableDataInfo vinfo2 when vinfo2.TypeDefinition is KrlTypeDefinitionStruc td2:
						return CreateFieldElementBinding(field, td2, ostName);
				}

				var i = variableInfo.GetInnerVariableInfo();
				if (i == variableInfo)
				{
					return null;
				}

				variableInfo = i;
			}
		}

		private FieldElementBinding CreateFieldElementBinding(GenericStructureDataTypeField field, KrlTypeDefinitionStruc ts1, string fieldTypeName)
		{
			// The key is type and field joined by a dot: type "MYSTRUC" and field "NAME" give
			// "MYSTRUC.NAME", and a positive length such as 24 yields a binding named "NAME[]"
			// with length 24.
			if(ts1.FieldLength.TryGetValue(fieldTypeName + "." + field.Name, out var len) && (len > 0))
			{
				return new KrlFieldElementBinding(this, field, field.Name + "[]", (int) len);
			}

			return new KrlFieldElementBinding(this, field);
		}

		/// <inheritdoc />
		protected override PropertyElementBinding CreatePropertyElementBinding(PropertyInfo propertyInfo)
		{
			// Same routing as in the array element binding, so CallerStack reached through a
			// struct field also becomes the ten-slot array.
			return propertyInfo.DeclaringType == typeof(ProIP) && "CallerStack" == propertyInfo.Name ? new CallStackArrayBinding(this, propertyInfo) : new KrlPropertyElementBinding(this, propertyInfo);
		}
	}
}
