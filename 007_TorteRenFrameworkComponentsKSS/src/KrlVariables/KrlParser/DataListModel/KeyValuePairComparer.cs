/*
 * Compares name-to-type-definition pairs. Equals checks the key, the internal flag and the name,
 * then the module paths when both sides have a module, and finally hands the data types to
 * GenericDataTypesEquals. GetHashCode hashes only the key, which Equals requires to match, so
 * pairs that compare equal share a hash.
 */
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    public class KeyValuePairComparer : IEqualityComparer<KeyValuePair<string, KrlTypeDefinition>>
    {
        public bool Equals(KeyValuePair<string, KrlTypeDefinition> x, KeyValuePair<string, KrlTypeDefinition> y)
        {
            // Both Values are dereferenced without null checks, so each pair needs a definition.
            if (x.Key != y.Key)
            {
                return false;
            }
            if (x.Value.IsInternalType != y.Value.IsInternalType || x.Value.Name != y.Value.Name)
            {
                return false;
            }

            // Module paths are compared only when both scopes carry a module. If either side has
            // none, this step is skipped, so a definition without a module can equal one with a
            // module.
            if (x.Value.Scope.Module != null)
            {
                if (y.Value.Scope.Module != null)
                {
                    if (!x.Value.Scope.Module.DataPath.Equals(y.Value.Scope.Module.DataPath) ||
                        !x.Value.Scope.Module.ModulePath.Equals(y.Value.Scope.Module.ModulePath) ||
                        !x.Value.Scope.Module.ModuleName.Equals(y.Value.Scope.Module.ModuleName))
                    {
                        return false;
                    }
                }
            }

            GenericDataType xType = x.Value.GenericDataType;
            GenericDataType yType = y.Value.GenericDataType;
            return GenericDataTypesEquals(xType, yType);
        }


        public int GetHashCode(KeyValuePair<string, KrlTypeDefinition> obj)
        {
            return obj.Key.GetHashCode();
        }

        /// <summary>
        /// only compares 1-st level of the datatype-tree
        /// </summary>
        static private bool GenericDataTypesEquals(GenericDataType xType, GenericDataType yType)
        {
            // This name check applies to every type class. After it, y's TypeClass decides which
            // subtype both sides must have, and a subtype mismatch on either side returns false.
            if (!xType.Name.Name.Equals(yType.Name.Name)) return false;
            
            switch (yType.TypeClass)
            {
                case GenericDataTypeClass.Simple:
                    var yGenSimpleType = xType as GenericSimpleDataType;
                    if (yGenSimpleType == null) return false;

                    var xGenSimpleType = yType as GenericSimpleDataType;
                    if (xGenSimpleType == null) return false;


                    // The name is checked again together with BuiltInType, so two simple types
                    // with the same name but different built-in types differ.
                    if (xGenSimpleType.Name.Name != yGenSimpleType.Name.Name) return false;
                    if (xGenSimpleType.BuiltInType != yGenSimpleType.BuiltInType) return false;
                    break;

                case GenericDataTypeClass.Enumerated:
                    var yGenEnumType = xType as GenericEnumeratedDataType;
                    if (yGenEnumType == null) return false;

                    var xGenEnumType = yType as GenericEnumeratedDataType;
                    if (xGenEnumType == null) return false;

                    // Enumerations match only when their member names appear in the same order,
                    // e.g. {A,B} against {B,A} is unequal.
                    var xNames = xGenEnumType.Select(d => d.Name);
                    var yNames = yGenEnumType.Select(d => d.Name);
                    if (xNames.SequenceEqual(yNames) == false) return false;
                    break;

                case GenericDataTypeClass.Structure:
                    var xStructType = xType as GenericStructureDataType;
                    if (xStructType == null) return false;

                    var yStructType = yType as GenericStructureDataType;
                    if (yStructType == null) return false;

                    // SequenceEqual uses the default equality of the field elements, and their
                    // order matters. After that, each entry of x is looked up by key in y.
                    if (xStructType.Fields.SequenceEqual(yStructType.Fields) == false) return false;

                    if ((yStructType.Name.Name != xStructType.Name.Name))
                    {
                        return false;
                    }

                    foreach (KeyValuePair<string, GenericStructureDataTypeField> field in xStructType)
                    {
                        GenericStructureDataTypeField otherField;
                        if (!yStructType.TryGetValue(field.Key, out otherField)) return false;

                        // Each field of x needs a y field with the same key, an equal Name, an
                        // equal IsOptional and an equal type name. The loop iterates only x's
                        // entries.
                        if (!field.Value.Name.Equals(otherField.Name) ||
                            !field.Value.IsOptional.Equals(otherField.IsOptional) ||
                            !field.Value.TypeDescription.Name.Name.Equals(otherField.TypeDescription.Name.Name)) return false;

                        if (!GenericDataTypesEquals(field.Value.TypeDescription, field.Value.TypeDescription))
                            return false;

                    }
                    break;
                // Type classes other than simple, enumerated and structure count as equal once
                // their names match.
                default:
                    return true;
            }
            return true;
        }
    }
}
