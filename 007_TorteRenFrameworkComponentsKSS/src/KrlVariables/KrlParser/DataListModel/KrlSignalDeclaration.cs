/*
 * A signal declaration: a named definition with analog, disabled and input flags, a start index
 * and a length, and the type definition it refers to.
 */
using TorteRen.Framework.Components.KSS.KrlVariables.Converter;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    public class KrlSignalDeclaration : KrlDefinitionBase
    {
        public KrlSignalDeclaration(string name, Scope scope) : base(name, scope)
        {
            Name = name;
            Scope = scope;
        }

        public bool IsAnalog { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsInput { get; set; }

        public uint Length { get; set; }

        public uint StartIndex { get; set; }

        public KrlTypeDefinition TypeDefinition { get; set; }
    }
}
