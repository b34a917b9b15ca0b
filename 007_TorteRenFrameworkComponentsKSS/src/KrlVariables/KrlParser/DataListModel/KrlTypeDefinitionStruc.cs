/*
 * Describes a KRL struct type definition backed by a GenericStructureDataType, which also serves
 * as its generic data type. Equality checks name, internal flag, field lengths, field order and
 * each structure entry, stopping at the first difference.
 */
using System;
using System.Linq;


using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
	public class KrlTypeDefinitionStruc : KrlTypeDefinition , IEquatable<KrlTypeDefinitionStruc>
	{

		/// <summary>
		/// Starts with an empty structure whose XML name comes from CreateUniqueName, not from the
		/// given name; no field lengths are passed.
		/// </summary>
		public KrlTypeDefinitionStruc(string name, Scope scope) : base(name, scope, null)
		{
			var structName = CreateUniqueName();
			this.StructureData = new GenericStructureDataType {Name = new System.Xml.XmlQualifiedName(structName)};
		}

		/// <summary>
		/// The type name is taken from the local part of the structure's qualified name.
		/// </summary>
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

			// The FieldLength entries are compared by their contents, regardless of their order.
			if(!ContentEquals(obj.FieldLength, this.FieldLength, false))
			{
				return false;
			}

			if(obj.StructureData.Count != this.StructureData.Count || !ContentEquals(obj.StructureData.Fields, this.StructureData.Fields, true))
			{
				return false;
			}

			// With counts equal, each key here must exist in the other structure with an equal
			// value.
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

		private static bool ContentEquals(System.Collections.IEnumerable a, System.Collections.IEnumerable b, bool ordered)
		{
			// Two nulls are equal; one null is not.
			if(a == null || b == null)
			{
				return a == b;
			}

			var left = a.Cast<object>().ToList();
			var right = b.Cast<object>().ToList();
			if(left.Count != right.Count)
			{
				return false;
			}

			// For example, [a, b] against [b, a] fails when ordered but passes unordered.
			return ordered ? left.SequenceEqual(right) : left.All(right.Contains);
		}

		public override GenericDataType GenericDataType => this.StructureData;

		/// <inheritdoc />
		public override bool IsUnknown => false;

		public GenericStructureDataType StructureData { get; }
	}
}
