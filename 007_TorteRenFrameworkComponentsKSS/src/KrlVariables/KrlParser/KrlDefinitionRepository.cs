/*
 * Keeps a lock-guarded registry of KRL type, variable and signal definitions, plus a record of
 * which modules referred to type names that could not be resolved. The constructor and Reset seed
 * the type table with built-in definitions keyed by their plain names. Each Add stores an item
 * under its CreateUniqueName key, ignores duplicates, and links custom types back to the
 * structures, variables and signals that use them. Lookups try the scope-qualified key first, then
 * the bare name for non-global scopes. Remove drops everything belonging to one module and returns
 * what was dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
    public class KrlDefinitionRepository
    {
        /// <summary>
        /// Names of the built-in KRL types; the FRA through PRO_STATE constants are passed as names
        /// when AddPredefinedTypes builds their definitions.
        /// </summary>
        public static class PredefinedType
        {
            public const string AXIS = "AXIS";
            public const string BOOL = "BOOL";
            public const string CALL_STACK = "CALL_STACK";
            public const string CHAR = "CHAR";
            public const string E3AXIS = "E3AXIS";
            public const string E3POS = "E3POS";
            public const string E6AXIS = "E6AXIS";
            public const string E6POS = "E6POS";
            public const string FRA = "FRA";
            public const string FRAME = "FRAME";
            public const string INERTIA = "INERTIA";
            public const string INT = "INT";
            public const string LOAD = "LOAD";
            public const string POS = "POS";
            public const string PRO_IP = "PRO_IP";
            public const string PRO_MODE = "PRO_MODE";
            public const string PRO_STATE = "PRO_STATE";
            public const string PROG_INFO = "PROG_INFO";
            public const string REAL = "REAL";
        }

        /// <summary>
        /// Single lock that guards the four tables and the writes to IsInitialized, so Add, Remove,
        /// Reset and the lookups never interleave.
        /// </summary>
        private readonly object accessLock = new object();

        /// <summary>
        /// Maps an unresolved type name, case-insensitively, to the set of modules that referred to
        /// it; an entry is removed once a type with that Name is added.
        /// </summary>
        private readonly IDictionary<string, HashSet<ModuleScope>> missingTypes =
            new Dictionary<string, HashSet<ModuleScope>>(StringComparer.OrdinalIgnoreCase);

        private readonly IDictionary<string, KrlSignalDeclaration> signals =
            new Dictionary<string, KrlSignalDeclaration>(StringComparer.OrdinalIgnoreCase);

        private readonly IDictionary<string, KrlVariableDeclaration> variables =
            new Dictionary<string, KrlVariableDeclaration>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Not readonly because AddPredefinedTypes assigns a fresh dictionary, both from the
        /// constructor and from Reset.
        /// </summary>
        private IDictionary<string, KrlTypeDefinition> types;

        public KrlDefinitionRepository()
        {
            this.AddPredefinedTypes();
        }

        /// <summary>
        /// Each read wraps the live dictionary in a new read-only view rather than copying it, so
        /// later changes show through and the inner HashSets can still be changed.
        /// </summary>
        public IDictionary<string, HashSet<ModuleScope>> MissingTypes =>
            new ReadOnlyDictionary<string, HashSet<ModuleScope>>((IDictionary<string, HashSet<ModuleScope>>) this.missingTypes);

        public IDictionary<string, KrlSignalDeclaration> Signals =>
            new ReadOnlyDictionary<string, KrlSignalDeclaration>(this.signals);

        /// <summary>
        /// The view is bound to the dictionary current at the time of the call; after Reset clears
        /// that dictionary and replaces it, an older view stays empty.
        /// </summary>
        public IDictionary<string, KrlTypeDefinition> Types =>
            new ReadOnlyDictionary<string, KrlTypeDefinition>(this.types);

        public IDictionary<string, KrlVariableDeclaration> Variables =>
            new ReadOnlyDictionary<string, KrlVariableDeclaration>(this.variables);

        /// <summary>
        /// Gets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Only types that are neither internal nor declared in a system module count as custom,
        /// and only these receive UsedBy and ImplementedBy back-references.
        /// </summary>
        public static bool IsCustomType(KrlTypeDefinition typeDefinition)
        {
            return !typeDefinition.IsInternalType && !typeDefinition.Scope.Module.IsSystem;
        }

        public void Add(KrlTypeDefinition typeDefinition)
        {
            if (typeDefinition == null)
            {
                return;
            }
            lock (this.accessLock)
            {
                // Set before the duplicate check, so even a rejected duplicate marks the
                // repository as initialized.
                IsInitialized = true;

                var uniqueTypeName = typeDefinition.CreateUniqueName();
                // The first definition stored under a unique name wins; a later one with the same
                // key is dropped without an error.
                if (types.ContainsKey(uniqueTypeName))
                {
                    return;
                }

                types.Add(uniqueTypeName, typeDefinition);

                // Adding a type under any scope clears its name from the missing list, because the
                // removal goes by Name rather than by unique key.
                missingTypes.Remove(typeDefinition.Name);

                if (!(typeDefinition.GenericDataType is GenericStructureDataType structureDataType))
                {
                    return;
                }
                // Each field's type is looked up by its bare name, so a field only links back when
                // its type is stored under that plain key, as the predefined types are; a custom
                // field type gets this structure added to its UsedBy.
                foreach (var field in structureDataType)
                {
                    if (types.TryGetValue(field.Value.TypeDescription.Name.Name, out var type) &&
                        IsCustomType(type))
                    {
                        type.UsedBy.Add(typeDefinition);
                    }
                }
            }
        }

        public void Add(KrlVariableDeclaration variableDeclaration)
        {
            if (variableDeclaration == null)
            {
                return;
            }
            lock (this.accessLock)
            {
                IsInitialized = true;

                var uniqueVariableName = variableDeclaration.CreateUniqueName();
                if (variables.ContainsKey(uniqueVariableName))
                {
                    return;
                }

                variables.Add(uniqueVariableName, variableDeclaration);

                // Registers the variable on its custom type so the type knows its instances;
                // built-in and system types are not tracked this way.
                if (IsCustomType(variableDeclaration.TypeDefinition))
                {
                    variableDeclaration.TypeDefinition.ImplementedBy.Add(variableDeclaration);
                }
            }
        }

        public void Add(KrlSignalDeclaration signalDeclaration)
        {
            if (signalDeclaration == null)
            {
                return;
            }
            lock (this.accessLock)
            {
                IsInitialized = true;

                var uniqueSignalName = signalDeclaration.CreateUniqueName();
                if (signals.ContainsKey(uniqueSignalName))
                {
                    return;
                }

                signals.Add(uniqueSignalName, signalDeclaration);

                // Mirrors the variable case, adding the signal to ImplementedBy of its custom
                // type.
                if (IsCustomType(signalDeclaration.TypeDefinition))
                {
                    signalDeclaration.TypeDefinition.ImplementedBy.Add(signalDeclaration);
                }
            }
        }

        public void AddMissing(KrlTypeDefinition typeDefinition, Scope scope)
        {
            // Only placeholder definitions are recorded; a resolved type passed here is ignored,
            // and this check runs outside the lock.
            if (!typeDefinition.IsUnknown)
            {
                return;
            }
            var name = typeDefinition.Name;
            lock (this.accessLock)
            {
                // Creates the module set on first sight of a name; because it is a HashSet,
                // reporting the same module twice leaves a single entry.
                if (!missingTypes.ContainsKey(name))
                {
                    missingTypes[name] = new HashSet<ModuleScope>();
                }

                // A null scope would throw here, since only the module part of the scope is read.
                missingTypes[name].Add(scope.Module);
            }
        }

        public KrlSignalDeclaration GetSignal(string name, Scope scope)
        {
            lock (this.accessLock)
            {
                if (signals.TryGetValue(KrlDefinitionBase.CreateUniqueName(name, scope), out var result))
                {
                    return result;
                }

                // Falls back to the bare name only for non-global scopes; a global scope that
                // misses on its qualified key yields null.
                return !scope.IsGlobal && signals.TryGetValue(name, out result)
                    ? result
                    : null;
            }
        }

        public KrlVariableDeclaration GetVariable(string name, Scope scope)
        {
            lock (this.accessLock)
            {
                if (variables.TryGetValue(KrlDefinitionBase.CreateUniqueName(name, scope), out var result))
                {
                    return result;
                }

                // Same two-step rule as GetSignal: qualified key first, then the bare name for
                // non-global scopes, otherwise null.
                return !scope.IsGlobal && variables.TryGetValue(name, out result)
                    ? result
                    : null;
            }
        }

        /// <summary>
        /// Gets definition of variable type
        /// </summary>
        /// <param name="typePath">Path of the type.</param>
        /// <returns>Definition of encountered type</returns>
        public KrlTypeDefinition GetVariableType(string typePath)
        {
            lock (this.accessLock)
            {
                // Never returns null: a miss yields a new KrlTypeDefinitionUnknown for the path,
                // which callers can pass to AddMissing.
                return types.TryGetValue(typePath, out var type)
                    ? type
                    : new KrlTypeDefinitionUnknown(typePath);
            }
        }

        /// <summary>
        /// Gets definition of variable type
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="scope">Variable scope.</param>
        /// <returns>Definition of encountered type</returns>
        public KrlTypeDefinition GetVariableType(string typeName, Scope scope)
        {
            lock (this.accessLock)
            {
                var uniqueTypeName = KrlDefinitionBase.CreateUniqueName(typeName, scope);
                // Tries the scope-qualified key, then for a non-global scope the bare name, where
                // the built-in types live; a name such as REAL therefore resolves from any
                // non-global scope. A miss produces an unknown definition carrying the bare type
                // name.
                return types.TryGetValue(uniqueTypeName, out var result)
                    ? result
                    : !scope.IsGlobal && types.TryGetValue(typeName, out result)
                        ? result
                        : new KrlTypeDefinitionUnknown(typeName);
            }
        }

        public bool IsInternalType(string typePath)
        {
            lock (this.accessLock)
            {
                // An unknown path counts as not internal rather than raising an error.
                return types.TryGetValue(typePath, out var type) && type.IsInternalType;
            }
        }

        public IEnumerable<KrlDefinitionBase> Remove(ModuleScope moduleScope)
        {
            var registryBrowsenames = new List<KrlDefinitionBase>();

            lock (this.accessLock)
            {
                // ToArray takes a snapshot of the matches so entries can be removed from the
                // dictionary while looping. Back-references on other types and entries in
                // missingTypes are left unchanged.
                foreach (var item in types.Where(p => moduleScope.Equals(p.Value.Scope.Module)).ToArray())
                {
                    types.Remove(item.Key);
                    registryBrowsenames.Add(item.Value);
                }

                foreach (var item in signals.Where(p => moduleScope.Equals(p.Value.Scope.Module)).ToArray())
                {
                    signals.Remove(item.Key);
                    registryBrowsenames.Add(item.Value);
                }

                foreach (var item in variables.Where(p => moduleScope.Equals(p.Value.Scope.Module)).ToArray())
                {
                    variables.Remove(item.Key);
                    registryBrowsenames.Add(item.Value);
                }
            }

            // The result lists the removed types, then signals, then variables, and is empty when
            // the module owned nothing.
            return registryBrowsenames;
        }

        public void Reset()
        {
            lock (this.accessLock)
            {
                // Clears everything, including the missing-type records, then restores the
                // built-ins so lookups of predefined names keep working after the reset.
                IsInitialized = false;
                types.Clear();
                variables.Clear();
                signals.Clear();
                missingTypes.Clear();
                AddPredefinedTypes();
            }
        }

        private void AddPredefinedTypes()
        {
            // The four basic types reuse shared static instances, while each of the others gets a
            // new definition tied to a .NET type and a data type id.
            var allTypes = new List<KrlTypeDefinition>
            {
                KrlTypeDefinitionSimple.BoolType,
                KrlTypeDefinitionSimple.CharType,
                KrlTypeDefinitionSimple.IntType,
                KrlTypeDefinitionSimple.RealType,
                new KrlTypeDefinitionSimple(PredefinedType.FRA, typeof(RationalNumber), DataTypeIds.RationalNumber),
                new KrlTypeDefinitionSimple(PredefinedType.FRAME, typeof(ThreeDFrame), DataTypeIds.ThreeDFrame),
                new KrlTypeDefinitionSimple(PredefinedType.INERTIA, typeof(ThreeDVector), DataTypeIds.ThreeDVector),
                new KrlTypeDefinitionSimple(PredefinedType.POS, typeof(Landalia.UaLandaliaRobotics.Pos), Landalia.UaLandaliaRobotics.DataTypeIds.Pos),
                new KrlTypeDefinitionSimple(PredefinedType.E3POS, typeof(Landalia.UaLandaliaRobotics.E3Pos), Landalia.UaLandaliaRobotics.DataTypeIds.E3Pos),
                new KrlTypeDefinitionSimple(PredefinedType.E6POS, typeof(Landalia.UaLandaliaRobotics.E6Pos), Landalia.UaLandaliaRobotics.DataTypeIds.E6Pos),
                new KrlTypeDefinitionSimple(PredefinedType.AXIS, typeof(Landalia.UaLandaliaRobotics.KrlAxis), Landalia.UaLandaliaRobotics.DataTypeIds.KrlAxis),
                new KrlTypeDefinitionSimple(PredefinedType.E3AXIS, typeof(Landalia.UaLandaliaRobotics.E3Axis), Landalia.UaLandaliaRobotics.DataTypeIds.E3Axis),
                new KrlTypeDefinitionSimple(PredefinedType.E6AXIS, typeof(Landalia.UaLandaliaRobotics.E6Axis), Landalia.UaLandaliaRobotics.DataTypeIds.E6Axis),
                new KrlTypeDefinitionSimple(PredefinedType.LOAD, typeof(Landalia.UaLandaliaRobotics.LoadData), Landalia.UaLandaliaRobotics.DataTypeIds.LoadData),
                new KrlTypeDefinitionSimple(PredefinedType.PRO_IP, typeof(Landalia.UaLandaliaRobotics.ProIP), Landalia.UaLandaliaRobotics.DataTypeIds.ProIP, new Dictionary<string, uint>
                {
                    ["NAME"] = 32,
                    ["NAME_C"] = 32,
                    ["NAME_C_TRL"] = 32,
                    ["P_NAME"] = 32,
                    ["Name"] = 32,
                }),
                new KrlTypeDefinitionSimple(PredefinedType.CALL_STACK, typeof(Landalia.UaLandaliaRobotics.CallStack), Landalia.UaLandaliaRobotics.DataTypeIds.CallStack, new Dictionary<string, uint>
                {
                    ["Name"] = 32,
                }),
                new KrlTypeDefinitionSimple(PredefinedType.PROG_INFO, typeof(Landalia.UaLandaliaRobotics.ProgInfo), Landalia.UaLandaliaRobotics.DataTypeIds.ProgInfo, new Dictionary<string, uint>
                {
                    ["SEL_NAME"] = 32,
                    ["PRO_IP_NAME"] = 32,
                }),
                new KrlTypeDefinitionSimple(PredefinedType.PRO_MODE, typeof(Landalia.UaLandaliaRobotics.ProModeEnum), Landalia.UaLandaliaRobotics.DataTypeIds.ProModeEnum),
                new KrlTypeDefinitionSimple(PredefinedType.PRO_STATE, typeof(Landalia.UaLandaliaRobotics.ProStateEnum), Landalia.UaLandaliaRobotics.DataTypeIds.ProStateEnum),
            };
            // Built-ins are keyed by Name rather than by CreateUniqueName, so the bare-name
            // fallbacks find them. Two definitions whose names differ only by case would make
            // ToDictionary throw.
            this.types = allTypes.ToDictionary(definition => definition.Name, definition => definition,
                StringComparer.OrdinalIgnoreCase);
        }
    }
}
