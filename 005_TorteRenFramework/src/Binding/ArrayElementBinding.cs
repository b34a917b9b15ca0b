/*
 * Exposes one element of a one-dimensional array variable as a variable binding of its own. The
 * constructor turns the caller's index into a zero-based index and a NumericRange. It precomputes
 * the row-major flat index and takes the name, original name, address and scalar element type from
 * the parent binding. On read, ConvertFromSource picks the element at the flat index out of the
 * parent's array or matrix value. On write, WriteAsync forwards to the base write with the
 * element's own range.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.Framework.Binding
{
    public class ArrayElementBinding : VariableBinding
    {
        public ArrayElementBinding(VariableBinding variableBinding, uint[] index,string name = "")
            : base(variableBinding)
        {
            // GetRange has to run first. It produces the zero-based index (caller index minus the
            // parent's StartIndex) that the bounds check and the flat index depend on; e.g.
            // StartIndex 1 and index [3] give [2] and range "2".
            Range = GetRange(variableBinding, index, out var valueArrayIndex);
            // Only one-dimensional parents are accepted, and a zero-based index greater than
            // Dimensions[0] throws BadIndexRangeInvalid.
            if (variableBinding.Dimensions.Length != 1 || variableBinding.Dimensions[0] < valueArrayIndex[0])
            {
                throw new StatusException(StatusCodes.BadIndexRangeInvalid);
            }
            Index = valueArrayIndex;
            // Stored once so every read can index the flattened source value directly;
            // CalcFlatIndex shows the arithmetic.
            FlatIndex = CalcFlatIndex(variableBinding.Dimensions, Index);
            // The generated element name uses the caller's unshifted index, not the zero-based
            // one, unless an explicit name is passed.
            AbsoluteName = new AbsoluteName(GetElementName(variableBinding.BrowseName, index, name));
            // Replaces the last dot-separated segment of the parent's original name with the
            // element's BrowseName, e.g. "Plc.Values" becomes "Plc." followed by BrowseName; a
            // name without a dot is replaced entirely.
            var dotIndex = variableBinding.OriginalName.LastIndexOf('.');
            OriginalName = dotIndex > -1
                ? variableBinding.OriginalName.Substring(0, dotIndex) + "." + BrowseName
                : BrowseName;
            // For an array type such as int[] the element type int is used; GetElementType returns
            // null for non-array types, in which case the parent's type is kept.
            SourceDataType = variableBinding.SourceDataType.GetElementType() ?? variableBinding.SourceDataType;
            GenericOpcType = variableBinding.GenericOpcType;
            StringLength = -1;
            // The element itself is a scalar, so it reports no dimensions and no fixed string
            // length.
            Dimensions = Array.Empty<uint>();
            
            if (Description != null)
            {
                Description += "; Element " + BrowseName;
            }
            
            // The address reuses the parent's absolute path, with the element's BrowseName as
            // fragment.
            Address = Profile.CreateAddress(variableBinding.Address.AbsolutePath, BrowseName, "");
        }
        
        public NumericRange Range { get; }
        
        public int StringLength { get; }

        private int FlatIndex { get; }

        private uint[] Index { get; }

        public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
        {
            // A bad parent status is passed on without a value, keeping the caller state.
            if (dataSourceValue.DataValue.StatusCode.IsBad())
            {
                return new DataSourceValue(this, new DataValue(dataSourceValue.DataValue.StatusCode),
                    dataSourceValue.CallerState);
            }

            // The source value must be an array whose rank equals the index length; anything else,
            // including a scalar, yields BadIndexRangeNoData.
            if (!dataSourceValue.DataValue.WrappedValue.IsArray ||
                dataSourceValue.DataValue.WrappedValue.Dimensions.Length != this.Index.Length)
            {
                return new DataSourceValue(this, new DataValue(StatusCodes.BadIndexRangeNoData),
                    dataSourceValue.CallerState);
            }

            // A flat index at or past the element count means the source array is shorter than
            // expected, e.g. ArrayLength 5 with FlatIndex 5.
            if (dataSourceValue.DataValue.WrappedValue.ArrayLength <= FlatIndex)
            {
                return new DataSourceValue(this, new DataValue(StatusCodes.BadIndexRangeNoData),
                    dataSourceValue.CallerState);
            }

            DataValue dataValue;
            // Matrix values keep their elements in one flat array, so FlatIndex addresses them
            // directly; the element is cast to a Variant using the matrix's TypeInfo before it is
            // wrapped.
            if (dataSourceValue.DataValue.WrappedValue.IsMatrix)
            {
                var value = dataSourceValue.DataValue.GetValue(default(Matrix));
                var elemVal = value.Elements.GetValue(FlatIndex);
                // workaround: sometimes TypeInfo is no valid for elements
                dataValue = new DataValue(TypeUtils.Cast(elemVal, dataSourceValue.DataValue.WrappedValue.TypeInfo,
                    BuiltInType.Variant), dataSourceValue.DataValue.SourceTimestamp)
                {
                    StatusCode = dataSourceValue.DataValue.StatusCode
                };

                return new DataSourceValue(this, dataValue, dataSourceValue.CallerState);
            }

            // Plain arrays are expanded to variants and the element at FlatIndex is taken,
            // carrying over the parent's status and source timestamp.
            var variants = dataSourceValue.DataValue.WrappedValue.ToVariantArray();
            dataValue = new DataValue(variants[FlatIndex], dataSourceValue.DataValue.SourceTimestamp)
            {
                StatusCode = dataSourceValue.DataValue.StatusCode
            };

            return new DataSourceValue(this, dataValue, dataSourceValue.CallerState);
        }

        /// <inheritdoc />
        public override async Task<StatusCode> WriteAsync(DataValue value, NumericRange numericRange,string elementName=null)
        {
            // An element already carries its own range, so a second caller range cannot be
            // combined with it and is rejected; with an empty element range the caller's range is
            // used.
            if (!Range.IsEmpty && !numericRange.IsEmpty)
            {
                return StatusCodes.BadIndexRangeInvalid;
            }

            // elementName falls back to this element's OriginalName.
            return await base.WriteAsync(value, Range.IsEmpty ? numericRange : Range,elementName??OriginalName);
        }

        /// <summary>
        /// Row-major flattening: walking from the last dimension, each index is multiplied by the
        /// product of the later dimension sizes. For dimensions [3,4] and index [1,2]: i=1 adds 2
        /// and sets the factor to 4; i=0 adds 1*4, giving 6.
        /// </summary>
        private static int CalcFlatIndex(uint[] arrayDimensions, uint[] valueArrayIndex)
        {
            uint flatIndex = 0;
            uint dimFac = 1;
            for (var i = arrayDimensions.Length - 1; i >= 0; i--)
            {
                flatIndex += valueArrayIndex[i] * dimFac;
                if (i > 0)
                {
                    dimFac *= arrayDimensions[i];
                }
            }

            return (int) flatIndex;
        }

        private static string GetElementName(string variableInfoName, uint[] index, string name)
        {
            if (!string.IsNullOrEmpty(name))
                return name;
            // For example, a stripped name "Values" with index [2] gives "Values[2]", and several
            // indices are joined with commas.
            return StripDimensions(variableInfoName) + "[" + string.Join(",", index) + "]";
        }

        /// <summary>
        /// get the numeric range of all dimensions 
        /// e.g.:
        ///     index = [0, 4] -> range = "0,4"
        ///     index = [2]    -> range = "2"
        /// and the zero based index within this range. The first index of a range is zero.
        /// e.g.:
        ///     index = [3, 4] -> valueArrayIndex = [0, 0]
        /// </summary>
        /// <param name="binding">the variable information</param>
        /// <param name="index">indexes of all dimensions</param>
        /// <param name="array"></param>
        /// <returns></returns>
        private static NumericRange GetRange(VariableBinding binding, uint[] index, out uint[] array)
        {
            // Each caller index is shifted by the parent's StartIndex to a zero-based position.
            array = index.Select(i => (uint)(i - binding.StartIndex)).ToArray();
            NumericRange numericRange;
            if (array.Length == 1)
            {
                numericRange = new NumericRange((int)array[0]);
            }
            else
            {
                // A multi-index range has -1 as its own value and holds one single-index sub-range
                // per dimension, e.g. [0,4] gives sub-ranges 0 and 4.
                numericRange = new NumericRange(-1) { SubRanges = new NumericRange[array.Length] };
                for (int i = 0; i < array.Length; i++)
                    numericRange.SubRanges[i] = new NumericRange((int)array[i]);
            }
            return numericRange;
        }
    }
}
