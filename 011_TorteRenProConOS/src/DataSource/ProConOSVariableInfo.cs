using System;
using JetBrains.Annotations;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;
using AccessLevels = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.ProConOS.DataSource
{
    /// <summary>
    ///     Contains information about a process variable.
    /// </summary>
    public class ProConOSVariableInfo : VariableDataInfo<ProConOSVariableSourceProfile>
    {
        /// <summary>
        ///     Creates a new instance of <see cref="ProConOSVariableInfo" />.
        /// </summary>
        /// <param name="address">The data address.</param>
        /// <param name="varName">Variable identifier of ProConOS.</param>
        /// <param name="structArrayLength">Array lengths of the structure fields.</param>
        /// <param name="reader">The variable reader.</param>
        /// <param name="writer">The variable writer.</param>
        /// <param name="accessLevels">The access levels.</param>
        public ProConOSVariableInfo([NotNull] DataAddress address, string varName, uint[] structArrayLength,
            [NotNull] IVariableReader<ProConOSVariableSourceProfile> reader,
            [NotNull] IVariableWriter<ProConOSVariableSourceProfile> writer, AccessLevels accessLevels)
            : base(address, ProConOSVariableSourceProfile.Instance, reader, writer, accessLevels, Variant.Null)
        {
            // Scalar and structure variables have no dimensions; a structure's field array lengths
            // are kept in StructArrayLength.
            AbsoluteName = new AbsoluteName(varName, null);
            // An empty array rather than null, so readers can index-check Dimensions without a
            // null test.
            Dimensions = Array.Empty<uint>();
            // Indexed by structure field position; ReadIntern reads entry i for field i, so it
            // must have at least as many entries as the structure has fields.
            StructArrayLength = structArrayLength;
        }

        /// <summary>
        ///     Creates a new instance of <see cref="ProConOSVariableInfo" /> for arrays.
        /// </summary>
        /// <param name="address">The data address.</param>
        /// <param name="varName">Variable identifier of ProConOS.</param>
        /// <param name="systemType">Variation of <see cref="Type" /> which matches the <see cref="UaDataType" />.</param>
        /// <param name="indices">The array dimensions.</param>
        /// <param name="startIndex">First index to take into account.</param>
        /// <param name="reader">The variable reader.</param>
        /// <param name="writer">The variable writer.</param>
        /// <param name="accessLevels">The access levels.</param>
        public ProConOSVariableInfo([NotNull] DataAddress address, string varName, Type systemType, uint[] indices,
            uint startIndex, [NotNull] IVariableReader<ProConOSVariableSourceProfile> reader,
            [NotNull] IVariableWriter<ProConOSVariableSourceProfile> writer, AccessLevels accessLevels)
            : base(address, ProConOSVariableSourceProfile.Instance, reader, writer, accessLevels, Variant.Null)
        {
            // Array constructor: SourceDataType is set from the given type, unlike the scalar
            // constructor.
            AbsoluteName = new AbsoluteName(varName, null);
            // Dimensions together with StartIndex select which length ConvertByteArrayToVariant
            // uses for the array.
            Dimensions = indices;
            StartIndex = startIndex;

            // ReSharper disable once HeuristicUnreachableCode
            SourceDataType = systemType ?? throw new ArgumentNullException(nameof(systemType));
        }

        /// <summary>
        /// Null for arrays created by the second constructor.
        /// </summary>
        public uint[] StructArrayLength { get; }

        /// <summary>
        ///     The generic data type.
        /// </summary>
        private GenericDataType genericOpcType;

        /// <summary>
        /// Null unless SetGenericDataType was called; the reader uses this to choose between plain
        /// conversion and structure decoding.
        /// </summary>
        public override GenericDataType GenericOpcType => this.genericOpcType;

        /// <summary>
        /// Marks the variable as a structure, so its source type is switched to the complex object
        /// type at the same time.
        /// </summary>
        internal void SetGenericDataType(GenericDataType genericDataType)
        {
            this.genericOpcType = genericDataType;
            SourceDataType = typeof(Framework.Implementation.ComplexObject);
        }
    }
}
