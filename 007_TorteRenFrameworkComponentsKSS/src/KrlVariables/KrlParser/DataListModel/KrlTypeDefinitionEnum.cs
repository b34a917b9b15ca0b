/*
 * Enumeration type definition that wraps a GenericEnumeratedDataType, exposes it as its generic
 * data type and never reports itself as unknown.
 */
using System.Xml;

using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    public class KrlTypeDefinitionEnum : KrlTypeDefinition
    {
        public KrlTypeDefinitionEnum(string name, Scope scope) : base(name, scope)
        {
            // The public constructor names the new enumerated type by the scope-qualified unique
            // name. The internal one keeps the given data type and takes its own name from it
            // unchanged.
            var newName = CreateUniqueName();
            EnumeratedData = new GenericEnumeratedDataType{Name = new XmlQualifiedName(newName)};
        }

        internal KrlTypeDefinitionEnum(GenericEnumeratedDataType enumeratedData, Scope krlStructScope) : base(enumeratedData.Name.Name, krlStructScope)
        {
            EnumeratedData = enumeratedData;
        }

        public GenericEnumeratedDataType EnumeratedData { get; }

        public override GenericDataType GenericDataType => EnumeratedData;
        
        public override bool IsUnknown => false;
    }
}
