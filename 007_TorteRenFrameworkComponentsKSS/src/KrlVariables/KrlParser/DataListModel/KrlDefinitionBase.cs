/*
 * Base for parsed KRL definitions. It holds the name, scope, comments and an ErrorState, and
 * provides helpers that build a scope-qualified unique name using '@' as the separator.
 */
using System;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    public abstract class KrlDefinitionBase: IKrlDefinition
    {
        public ErrorState ErrorState { get; } = new ErrorState();
        private const char ScopeSeparator = '@';

        protected KrlDefinitionBase(string name, Scope scope)
        {
            Name = name;
            Scope = scope;
        }

        public Scope Scope { get; internal set; }

        public string Comment { get; set; }

        public string Name { get; set; }

        public string CreateUniqueName()
        {
            return CreateUniqueName(Name, Scope);
        }

        public string PreComment { get; set; }

        public static string CreateUniqueName(string name, Scope scope)
        {
            // A global scope strips any suffix, and a name that already contains '@' is kept as it
            // is. Otherwise the module name is appended, prefixed with "R1_" for R1 modules, e.g.
            // "POS" in module "Foo" becomes "POS@Foo". A non-global scope needs a non-null Module.
            return scope.IsGlobal ? StripScope(name) : name.IndexOf(ScopeSeparator) > -1 ? name : $"{name}{ScopeSeparator}{(scope.Module.IsR1 ? ("R1_" + scope.Module.ModuleName) : scope.Module.ModuleName)}";
        }

        public static string StripScope(string typeName)
        {
            var idx = typeName.IndexOf(ScopeSeparator);
            return idx > -1 ? typeName.Substring(0, idx) : typeName;
        }
    }
}
