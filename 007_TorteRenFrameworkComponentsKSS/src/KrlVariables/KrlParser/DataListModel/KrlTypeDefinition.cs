/*
 * Abstract base for KRL type definitions. It adds back-reference lists of the definitions that
 * implement or use the type and a case-insensitive per-field length map, and leaves the generic
 * data type and the unknown flag to subclasses.
 */
using System;
using System.Collections.Generic;

using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    public abstract class KrlTypeDefinition : KrlDefinitionBase
    {
        public readonly IList<KrlDefinitionBase> ImplementedBy = new List<KrlDefinitionBase>();
        public readonly IList<KrlTypeDefinition> UsedBy = new List<KrlTypeDefinition>();
        public IDictionary<string, uint> FieldLength { get; } = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);

        protected KrlTypeDefinition(string name, Scope scope, IDictionary<string, uint> fieldLength = null) : base(name, scope)
        {
            Name = name;
            Scope = scope;
            // A map passed in replaces the default one, so its own key comparer applies instead of
            // the case-insensitive one.
            FieldLength = fieldLength ?? FieldLength;
        }

        public bool IsInternalType { get; protected set; }

        public abstract GenericDataType GenericDataType { get; }

        public abstract bool IsUnknown { get; }
    }
}
