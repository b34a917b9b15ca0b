/*
 * Treats two name/declaration pairs as equal when their declarations agree on name, string length,
 * string flag and type-definition name; the dictionary key is ignored.
 */
using System.Collections.Generic;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
	public class KeyValuePairKrlDeclarationComparer : IEqualityComparer<KeyValuePair<string, KrlVariableDeclaration>>
	{
		/// <inheritdoc />
		public bool Equals(KeyValuePair<string, KrlVariableDeclaration> x, KeyValuePair<string, KrlVariableDeclaration> y)
		{
			if(x.Value.Name != y.Value.Name)
			{
				return false;
			}

			if(x.Value.StringLength != y.Value.StringLength)
			{
				return false;
			}

			if(x.Value.IsString != y.Value.IsString)
			{
				return false;
			}

			// Both declarations need a TypeDefinition for this comparison.
			if(x.Value.TypeDefinition.Name != y.Value.TypeDefinition.Name)
			{
				return false;
			}

			return true;
		}

		/// <inheritdoc />
		public int GetHashCode(KeyValuePair<string, KrlVariableDeclaration> obj)
		{
			// Hashing only the declaration name stays consistent with Equals, since equal pairs
			// always share that name.
			return obj.Value.Name.GetHashCode();
		}
	}
}
