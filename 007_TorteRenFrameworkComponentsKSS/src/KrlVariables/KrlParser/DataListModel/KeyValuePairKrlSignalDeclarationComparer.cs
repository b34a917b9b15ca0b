/*
 * Compares name-to-signal pairs by the signal's own Name, its type definition's Name, and the
 * analog, disabled and input flags. It ignores the dictionary key, Length and StartIndex. The hash
 * uses the same Name, so it stays consistent with Equals.
 */
using System.Collections.Generic;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    public class KeyValuePairKrlSignalDeclarationComparer : IEqualityComparer<KeyValuePair<string, KrlSignalDeclaration>>
    {
        public bool Equals(KeyValuePair<string, KrlSignalDeclaration> x, KeyValuePair<string, KrlSignalDeclaration> y)
        {
            // Value and TypeDefinition are dereferenced directly, so both must be non-null.
            if (x.Value.Name != y.Value.Name)
            {
                return false;
            }
            if (x.Value.TypeDefinition.Name != y.Value.TypeDefinition.Name)
            {
                return false;
            }
            if (x.Value.IsAnalog != y.Value.IsAnalog)
            {
                return false;
            }
            if (x.Value.IsDisabled != y.Value.IsDisabled)
            {
                return false;
            }
            if (x.Value.IsInput != y.Value.IsInput)
            {
                return false;
            }
            return true;
        }

        public int GetHashCode(KeyValuePair<string, KrlSignalDeclaration> obj)
        {
            return obj.Value.Name.GetHashCode();
        }
    }
}
