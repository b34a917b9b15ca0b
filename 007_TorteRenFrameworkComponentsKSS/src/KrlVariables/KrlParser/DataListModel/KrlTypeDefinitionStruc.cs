/*
 * Describes a KRL structure type backed by a generic structure data type. The structure is either
 * created empty under a generated unique name or wrapped from an existing one together with its
 * field lengths and scope. Equality compares name, internal flag, field lengths and every
 * structure entry.
 */
using System;


using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
	public class KrlTypeDefinitionStruc : KrlTypeDefinition , IEquatable<KrlTypeDefinitionStruc>
	{

		public KrlTypeDefinitionStruc(string name, Scope scope) : base(name, scope, null)
		{
			// The generic structure is named with the generated unique name, not with the KRL name
			// passed to the base.
			var structName = CreateUniqueName();
			this.StructureData = new GenericStructureDataType {Name = new System.Xml.XmlQualifiedName(structName)};
		}

		internal KrlTypeDefinitionStruc(GenericStructureDataType genericStructureDataType, System.Collections.Generic.IDictionary<string, uint> fieldLength, Scope krlStructScope) : base(genericStructureDataType.Name.Name, krlStructScope, fieldLength)
		{
			this.StructureData = genericStructureDataType;
		}
		
		/// <inheritdoc />
		public bool Equals(KrlTypeDefinitionStruc obj)
		{
			if(obj == null)
			{
				return false;
			}

			if(obj.Name != this.Name || obj.IsInternalType != this.IsInternalType)
			{
				return false;
			}

			if(!obj.FieldLength.Equals(this.FieldLength))
			{
				return false;
			}

			// Entry counts and field lists must match before the entries are compared one by one.
			if(obj.StructureData.Count != this.StructureData.Count || !obj.StructureData.Fields.Equals(this.StructureData.Fields))
			{
				return false;
			}

			// Every entry here must exist in the other structure under the same key with an equal
			// value; with equal counts this makes both entry sets match.
			foreach(var kv in this.StructureData)
			{
				if(!obj.StructureData.TryGetValue(kv.Key, out var ob2))
				{
					return false;
				}

				if(!kv.Value.Equals(ob2))
				{
					return false;
				}
			}

			return true;
		}

		public override GenericDataType GenericDataType => this.StructureData;

		/// <inheritdoc />
		public override bool IsUnknown => false;

		public GenericStructureDataType StructureData { get; }
	}
}
