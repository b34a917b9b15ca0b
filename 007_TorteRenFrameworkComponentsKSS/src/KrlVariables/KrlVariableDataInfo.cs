/*
 * Describes one KRL variable or signal for the data-access framework and works out its .NET system
 * type, its OPC UA data and variable type ids and its engineering units from the parsed KRL type
 * definition. There are three construction paths: a signal declaration, a variable declaration, or
 * an internal name, dimensions and type that become a global placeholder with null reader and
 * writer. Read and write availability combine the base permissions with the declaration's error
 * state. Bindings, including bindings to single elements, are built through KrlVariableBinding.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using TorteRen.Framework.Binding;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.Implementation;
using TorteRen.Framework.NullObjects;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using VariableTypeIds = Landalia.UaLandaliaRobotics.VariableTypeIds;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.KSS.KrlVariables
{
    public class KrlVariableDataInfo : VariableDataInfo<KrlVariableSourceProfile>
    {
        /// <summary>
        /// Signal constructor: the signal is always read-only with a null initial value and no
        /// dimensions, and GenericOpcType is left unset, so it stays null.
        /// </summary>
        public KrlVariableDataInfo(DataAddress address,
            IVariableReader<KrlVariableSourceProfile> reader,
            IVariableWriter<KrlVariableSourceProfile> writer,
            KrlSignalDeclaration krlSignalDeclaration)
            : base(address, KrlVariableSourceProfile.Instance, reader, writer, AccessLevels.CurrentRead, Variant.Null)
        {
            NameHandling = DataInfo.DataInfo.NameHandlingFlag.None;
            Declaration = krlSignalDeclaration;
            Dimensions = Array.Empty<uint>();
            TypeDefinition = krlSignalDeclaration.TypeDefinition;
            // The trailing comment wins over the preceding one; if neither exists the description
            // is null.
            Description = krlSignalDeclaration.Comment ?? krlSignalDeclaration.PreComment;
            // Throws ArgumentOutOfRangeException unless the signal's type is a simple KRL type.
            SourceDataType = GetSignalSystemType();
            StartIndex = 1;
            EngineeringUnits = OpcTypeMapper.GetUnitInformation(TypeDefinition.Name);
        }

        /// <summary>
        /// Variable constructor: constants are read-only, the initial value is the one the data list declares, and
        /// the system and generic types come from the KRL type; element numbering starts at 1.
        /// </summary>
        public KrlVariableDataInfo(DataAddress address,
            IVariableReader<KrlVariableSourceProfile> reader,
            IVariableWriter<KrlVariableSourceProfile> writer,
            KrlVariableDeclaration krlVariableDeclaration)
            : base(address, KrlVariableSourceProfile.Instance, reader, writer, krlVariableDeclaration.Access, krlVariableDeclaration.InitialValue ?? Variant.Null)
        {
            NameHandling = DataInfo.DataInfo.NameHandlingFlag.None;
            Declaration = krlVariableDeclaration;
            Dimensions = Array.ConvertAll(krlVariableDeclaration.ArrayDimensions, dimension => (uint)dimension);
            TypeDefinition = krlVariableDeclaration.TypeDefinition;
            Description = krlVariableDeclaration.Comment ?? krlVariableDeclaration.PreComment;
            // Must run after Dimensions and TypeDefinition are assigned, because the type choice
            // reads both.
            SourceDataType = GetVariableSystemType(out var genericDataType);
            GenericOpcType = genericDataType;
            StartIndex = 1;
            EngineeringUnits = OpcTypeMapper.GetUnitInformation(TypeDefinition.Name);
        }

        /// <summary>
        /// Builds a global placeholder under the "@" prefix with an upper-cased name, so "foo"
        /// becomes "FOO". It has null reader and writer objects and read/write access, and it
        /// leaves NameHandling, Description, StartIndex and EngineeringUnits unset.
        /// </summary>
        internal KrlVariableDataInfo(string name, uint[] dimensions,
            KrlTypeDefinition typeDefinition)
            : base(KrlVariableSourceProfile.Instance.CreateAddress("@", name.ToUpperInvariant()),
                KrlVariableSourceProfile.Instance,
                NullVariableReader<KrlVariableSourceProfile>.Instance,
                NullVariableWriter<KrlVariableSourceProfile>.Instance,
                AccessLevels.CurrentReadOrWrite,
                Variant.Null)
        {
            // BrowseName is only available once the base constructor has built it from the
            // address. Marking the scope global lets this placeholder pass the chunk-read scope
            // check.
            Declaration = new KrlVariableDeclaration(BrowseName, new Scope {IsGlobal = true});
            Dimensions = dimensions;
            TypeDefinition = typeDefinition;
            // As in the variable constructor, Dimensions and TypeDefinition must already be set
            // before this call.
            SourceDataType = GetVariableSystemType(out var genericDataType);
            GenericOpcType = genericDataType;
        }

        /// <summary>
        /// Variables that are not in global scope are always read one at a time.
        /// </summary>
        public override bool CanBeChunkRead => base.CanBeChunkRead && Scope.IsGlobal;

        /// <summary>
        /// Reading is refused while the declaration's error state is blocked or marked do-not-read,
        /// even when the base permission allows it.
        /// </summary>
        public override bool CanBeRead =>
            base.CanBeRead && ErrorState.CurrentBlackState != ErrorState.BlackState.Blocked &&
            !ErrorState.DoNotReadAnymore;

        /// <summary>
        /// Writing requires the base write permission, and is refused when blocked or marked
        /// do-not-write.
        /// </summary>
        public override bool CanBeWrite =>
            base.CanBeWrite && ErrorState.CurrentBlackState != ErrorState.BlackState.Blocked &&
            !ErrorState.DoNotWriteAnymore;

        /// <summary>
        /// Assigned only by the constructors; null for signals and for unknown KRL types.
        /// </summary>
        public override GenericDataType GenericOpcType { get; }

        public bool IsSignal => Declaration is KrlSignalDeclaration;
        /// <summary>
        /// Error state and scope are shared with the declaration, so marking the declaration
        /// changes CanBeRead and CanBeWrite at once.
        /// </summary>
        public ErrorState ErrorState => Declaration.ErrorState;
        public Scope Scope => Declaration.Scope;

        public KrlTypeDefinition TypeDefinition { get; set; }

        internal IKrlDefinition Declaration { get; }

        public override VariableBinding CreateBinding()
        {
            return new KrlVariableBinding(this);
        }

        public override ExpandedNodeId GetDataType(Type type)
        {
            // The KRL-specific mapping is tried first, and the base lookup is used only when it
            // yields null.
            return OpcTypeMapper.GetDataTypeId(type) ?? base.GetDataType(type);
        }

        public override ExpandedNodeId GetVariableType()
        {
            return GetVariableType(SourceDataType);
        }

        /// <summary>
        /// For signals, an analog declaration or a double element gives the analog type. Otherwise
        /// a length of 0 or less with a non-int element gives binary, and every other case gives
        /// digital. For example, a non-analog signal of length 8 with a bool element is digital.
        /// Non-signals fall back from the mapper to the base.
        /// </summary>
        public override ExpandedNodeId GetVariableType(Type elementType)
        {
            var signalDeclaration = Declaration as KrlSignalDeclaration;
            if(signalDeclaration != null)
            {
                if(signalDeclaration.IsAnalog || elementType == typeof(double))
                {
                    return VariableTypeIds.SignalAnalogVariableType;
                }

                if(signalDeclaration.Length <= 0 && !(elementType == typeof(int)))
                {
                    return VariableTypeIds.SignalBinaryVariableType;
                }

                return VariableTypeIds.SignalDigitalVariableType;
            }

            return OpcTypeMapper.GetVariableTypeId(elementType) ?? base.GetVariableType(elementType);
        }

        /// <summary>
        /// Returns the element binding for the index and path, or the whole-variable binding when
        /// no element binding is found.
        /// </summary>
        internal IDataInfo CreateBinding(uint[] index, string elementPath)
        {
            VariableBinding krlVariableBinding = new KrlVariableBinding(this);
            return krlVariableBinding.GetElementBinding(elementPath, index) ?? krlVariableBinding;
        }

        private Type GetSignalSystemType()
        {
            var typeDefinitionSimple = TypeDefinition as KrlTypeDefinitionSimple;
            if(typeDefinitionSimple == null)
            {
                throw new ArgumentOutOfRangeException(nameof(TypeDefinition));
            }

            return TypeUtils.GetSystemType(typeDefinitionSimple.SimpleDataType.BuiltInType);
        }

        /// <summary>
        /// Enum and structure types both surface as ComplexObject and carry their generic type;
        /// unknown types surface as string with a null generic type.
        /// </summary>
        private Type GetVariableSystemType([CanBeNull] out GenericDataType genericDataType)
        {
            genericDataType = null;

            switch(TypeDefinition)
            {
                case KrlTypeDefinitionEnum simpleEnum:
                    genericDataType = simpleEnum.GenericDataType;
                    return typeof(ComplexObject);
                case KrlTypeDefinitionSimple simple:
                {
                    var systemType = simple.SystemType != null
                        ? Dimensions.Length switch
                        {
                            0 => simple.SystemType,
                            1 => simple.SystemType.MakeArrayType(),
                            _ => simple.SystemType.MakeArrayType(Dimensions.Length)
                        }
                        : simple.SimpleDataType.BuiltInType == BuiltInType.ByteString
                            ? typeof(BitArray)
                            : TypeUtils.GetSystemType(simple.SimpleDataType.BuiltInType,
                                IsArray ? Dimensions.Length : -1);

                    genericDataType = simple.GenericDataType;
                    return systemType;
                }
                case KrlTypeDefinitionStruc struc:
                    genericDataType = struc.GenericDataType;
                    return typeof(ComplexObject);
                case KrlTypeDefinitionUnknown _:
                    return typeof(string);
                default:
                    throw new ArgumentOutOfRangeException(nameof(TypeDefinition));
            }
        }
    }
}
