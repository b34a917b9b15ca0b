/*
 * Stands in for a KRL type whose definition is not known: it has global scope, reports IsUnknown
 * as true, and owns an empty generic structure per instance.
 */
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
	public class KrlTypeDefinitionUnknown : KrlTypeDefinition
	{
		public KrlTypeDefinitionUnknown(string name) : base(name, new Scope {IsGlobal = true}, null)
		{
		}

		public override GenericDataType GenericDataType { get; } = new GenericStructureDataType();

		/// <inheritdoc />
		public override bool IsUnknown => true;
	}
}
