/*
 * Reads ProConOS variable values from a shared value cache and decodes their raw bytes into OPC UA
 * values. Both ReadAsync overloads run ReadIntern on the thread pool. ReadIntern builds a cache
 * key from the variable's URI, refreshes that cache element, finds the byte array for the
 * variable's base name and computes a byte offset. It then decodes the bytes with
 * ConvertByteArrayToVariant, either as one value or field by field for generic structure types.
 * Failures come back as status codes inside the DataSourceValue, and WatchChanges produces no
 * notifications, so values reach callers only through reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Core.Time;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataInfo.Variable;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.ProConOS.Serializer;
using NormeTra.UaBase;
using StatusCodes = NormeTra.UaBase.StatusCodes;

namespace TorteRen.ProConOS.DataSource
{
    /// <summary>
    ///     The ProConOS variable reader.
    /// </summary>
    [UsedImplicitly]
    public class ProConOsVariableReader : IVariableReader<ProConOSVariableSourceProfile>
    {
        /// <summary>
        ///     Defines system time.
        /// </summary>
        private readonly IClock clock;
        /// <summary>
        /// Shared value cache. ReadIntern calls Refresh on the matching element before each read
        /// and then decodes that element's bytes.
        /// </summary>
        private readonly ProConOSValueCache cache;

        /// <summary>
        ///     Initializes a new instance of <see cref="ProConOsVariableReader" />.
        /// </summary>
        /// <param name="clock">Defines system time.</param>
        /// <param name="cache">The ProConOS value cache.</param>
        public ProConOsVariableReader([NotNull] IClock clock, [NotNull] ProConOSValueCache cache)
        {
            // Neither argument is checked here. A null cache is reported later by ReadIntern as
            // BadInternalError.
            this.clock = clock;
            this.cache = cache;
        }

        /// <inheritdoc />
        public ProConOSVariableSourceProfile Profile => ProConOSVariableSourceProfile.Instance;

        /// <inheritdoc />
        public Task<DataSourceValue> ReadAsync(ReadParameter readParameter)
        {
            // ReadIntern catches its own exceptions, so decode and lookup errors arrive as a
            // status inside the result rather than as a faulted task.
            return Task.Run(() => ReadIntern(readParameter.VariableInfo, readParameter.CallerState));
        }

        /// <inheritdoc />
        public Task<IEnumerable<DataSourceValue>> ReadAsync(IEnumerable<ReadParameter> readParameters,
            CancellationToken cancellationToken)
        {
            // All reads run inside this task and the results are collected once; the token is
            // checked before each read.
            return Task.Run<IEnumerable<DataSourceValue>>(() => readParameters.Select(info =>
                {
                    // The exception escapes ToList, so values already read are discarded. Because
                    // the same token was passed to Task.Run, the task ends canceled instead of
                    // faulted.
                    cancellationToken.ThrowIfCancellationRequested();
                    return ReadIntern(info.VariableInfo, info.CallerState);
                }).ToList(),
                cancellationToken);
        }

        /// <inheritdoc />
        public IObservable<DataSourceValue> WatchChanges(IEnumerable<IVariableInfo> variableInfos)
        {
            // Observable.Never emits nothing and never completes, so subscribers get no change
            // notifications and must poll with ReadAsync.
            return Observable.Never<DataSourceValue>();
        }

        /// <summary>
        ///     Converts byte array to string.
        /// </summary>
        /// <param name="bytes">The byte array.</param>
        /// <param name="offset">Start position of the byte array.</param>
        /// <param name="s">Converted string.</param>
        /// <returns>Maximum length of the string.</returns>
        private static int ConvertToString(byte[] bytes, int offset, out string s)
        {
            // extract the max string length from definition
            var maxStringLen = (int)BitConverter.ToUInt16(bytes, offset) + 80;

            // extract the current string length from message
            var curStringLen = (int)BitConverter.ToUInt16(bytes, offset + 2);

            // calculate the string length 
            var stringLen = curStringLen <= maxStringLen ? curStringLen : maxStringLen;

            // check length that length + offset is not longer than byte array
            // length - offset is the remaining length, -4 is size of the string descriptor
            stringLen = stringLen > bytes.Length - offset - 4 ? bytes.Length - 4 - offset - 2 : stringLen;

            // The text starts after a 4-byte descriptor that holds the max length and then the
            // current length, each a UInt16. Example: offset 0, max field 10, current 5, buffer of
            // 20 bytes gives maxStringLen 90 and stringLen 5, so bytes 4 to 8 are decoded. With
            // current 30 the length 30 exceeds 20-0-4=16, so 20-4-0-2=14 bytes are read.
            s = Encoding.ASCII.GetString(bytes, offset + 4, stringLen);

            // Returns the max length plus 80, not the decoded length, so callers can step over the
            // full reserved slot. Example: max field 10 returns 90, and callers then add 4+1.
            return maxStringLen;
        }

        /// <summary>
        ///     Converts byte array to Variant.
        /// </summary>
        /// <param name="bytes">The byte array.</param>
        /// <param name="offset">Position of data inside the byte array.</param>
        /// <param name="dataType">Type of the struct element.</param>
        /// <param name="indices">Array indices.</param>
        /// <param name="startIndex">First index to take into account.</param>
        /// <param name="size">Copied size.</param>
        /// <returns>The value.</returns>
        private static Variant ConvertByteArrayToVariant(byte[] bytes, int offset, Type dataType, uint[] indices,
            uint startIndex, out int size)
        {
            // Stays -1 for scalar types, where the array branches below are never taken.
            var arraySize = -1;
            int elementSize;
            if (dataType != null && dataType.IsArray)
            {
                var elementType = dataType.GetElementType();
                // String elements are counted as 80 bytes when working out the element count.
                // ConvertToString later advances by each string's own reserved size.
                elementSize = elementType == typeof(string) ? 80 : ByteSerializer.SizeOf(elementType);

                // A positive dimension at startIndex fixes the element count. Example: indices
                // {5}, startIndex 0 and int[] give 5 elements and size 5*4=20.
                if (indices != null && indices.Length > startIndex && indices[startIndex] > 0)
                {
                    arraySize = (int)indices[startIndex];
                    size = arraySize * elementSize;
                }
                else
                {
                    // Without a configured dimension the buffer after the offset is divided into
                    // elements.
                    arraySize = (bytes.Length - offset) / elementSize;
                    // Example: a 100-byte buffer, offset 20 and double[] give (100-20)/8=10
                    // elements and size 80. Any leftover bytes are ignored by the integer
                    // division.
                    size = arraySize * elementSize;
                }
            }
            else
            {
                // Scalar size. It is overwritten below for string and DateTime, whose layouts
                // differ.
                size = ByteSerializer.SizeOf(dataType);
                elementSize = size;
            }

            // A null type skips every branch and yields Variant(0) with size 0.
            if (dataType != null)
            {
                // ReSharper disable once UnusedVariable
                if (dataType == typeof(bool))
                {
                    // Any nonzero byte reads as true. Only the byte at offset is used.
                    return new Variant(bytes[offset] > 0);
                }

                if (dataType == typeof(bool[]))
                {
                    // Each bool takes one byte, so the count is the number of bytes used.
                    var array = new bool[arraySize];

                    for (var i = 0; i < arraySize; i++)
                    {
                        array[i] = bytes[offset + i] > 0;
                    }

                    return new Variant(array);
                }

                if (dataType == typeof(sbyte))
                {
                    return new Variant((sbyte)bytes[offset]);
                }

                if (dataType == typeof(sbyte[]))
                {
                    // Array branches delegate to ByteSerializer with the element size and count
                    // found above.
                    return new Variant(ByteSerializer.DeserializeArray<sbyte>(bytes, offset, elementSize, arraySize));
                }

                if (dataType == typeof(byte))
                {
                    return new Variant(bytes[offset]);
                }

                if (dataType == typeof(byte[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<byte>(bytes, offset, elementSize, arraySize));
                }

                if (dataType == typeof(short))
                {
                    // BitConverter reads in the host's byte order, so these values assume the PLC
                    // bytes use the same order.
                    return new Variant(BitConverter.ToInt16(bytes, offset));
                }

                if (dataType == typeof(short[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<short>(bytes, offset, elementSize, arraySize));
                }

                // ReSharper disable once UnusedVariable
                if (dataType == typeof(ushort))
                {
                    return new Variant(BitConverter.ToUInt16(bytes, offset));
                }

                if (dataType == typeof(ushort[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<ushort>(bytes, offset, elementSize, arraySize));
                }

                // ReSharper disable once UnusedVariable
                if (dataType == typeof(int))
                {
                    return new Variant(BitConverter.ToInt32(bytes, offset));
                }

                if (dataType == typeof(int[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<int>(bytes, offset, elementSize, arraySize));
                }

                // ReSharper disable once UnusedVariable
                if (dataType == typeof(long))
                {
                    return new Variant(BitConverter.ToInt64(bytes, offset));
                }

                if (dataType == typeof(long[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<long>(bytes, offset, elementSize, arraySize));
                }

                // ReSharper disable once UnusedVariable
                if (dataType == typeof(ulong))
                {
                    return new Variant(BitConverter.ToUInt64(bytes, offset));
                }

                if (dataType == typeof(ulong[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<ulong>(bytes, offset, elementSize, arraySize));
                }

                // ReSharper disable once UnusedVariable
                if (dataType == typeof(float))
                {
                    return new Variant(BitConverter.ToSingle(bytes, offset));
                }

                if (dataType == typeof(float[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<float>(bytes, offset, elementSize, arraySize));
                }

                // ReSharper disable once UnusedVariable
                if (dataType == typeof(double))
                {
                    return new Variant(BitConverter.ToDouble(bytes, offset));
                }

                if (dataType == typeof(double[]))
                {
                    return new Variant(ByteSerializer.DeserializeArray<double>(bytes, offset, elementSize, arraySize));
                }

                if (dataType == typeof(string))
                {
                    string s;
                    // +4 for length fields
                    size = ConvertToString(bytes, offset, out s) + 4 + 1;

                    return new Variant(s);
                }

                if (dataType == typeof(string[]))
                {
                    // The count comes from the dimension or from the buffer divided by 80, as
                    // computed above.
                    var result = new string[arraySize];

                    var curOffset = offset;
                    size = 0;

                    for (var i = 0; i < result.Length; i++)
                    {
                        string subString;

                        // +4 for length fields
                        // +1 for start of next string
                        size += ConvertToString(bytes, curOffset, out subString) + 4 + 1;
                        // size is cumulative, so each string starts at offset plus the total of
                        // all earlier slots. Example: with every slot 95 bytes and offset 0,
                        // strings start at 0, 95 and 190.
                        curOffset = size + offset;
                        result[i] = subString;
                    }

                    return new Variant(result);
                }

                if (dataType == typeof(DateTime))

                {
                    // DateTime.FromBinary reads the 8-byte value as ticks plus kind bits.
                    size = 8;
                    return new Variant(DateTime.FromBinary(BitConverter.ToInt64(bytes, offset)));
                }
                if (dataType == typeof(DateTime[]))
                {
                    // Element count comes from the buffer length after the offset, not from the
                    // dimensions.
                    var result = new DateTime[(bytes.Length - offset) / 8];

                    var curOffset = offset;

                    for (var i = 0; i < result.Length; i++)
                    {
                        result[i] = DateTime.FromBinary(BitConverter.ToInt64(bytes, curOffset));
                        curOffset += 8;
                    }

                    // Total bytes consumed, which is 8 per element.
                    size = curOffset - offset;
                    return new Variant(result);

                }

            }

            // Types with no branch decode as Variant(0) and report size 0. A structure field of
            // such a type therefore does not move the offset of the next field.
            size = 0;
            return new Variant(0);
        }

        /// <summary>
        /// Resolves one variable to a DataSourceValue. Empty cache, missing values and decode
        /// exceptions each map to a status code rather than escaping.
        /// </summary>
        private DataSourceValue ReadIntern(IVariableInfo variableInfo, object callerState = null)
        {
            try
            {
                // An empty or missing cache gives BadInternalError before any lookup is tried.
                if (cache == null || cache.Cache.Count == 0 || cache.Cache == null)
                {
                    return new DataSourceValue(variableInfo,
                        new DataValue(StatusCodes.BadInternalError), callerState);
                }

                var variableName = "";

                // Uri.Segments keeps the trailing slashes and segment 0 is the leading "/". For a
                // path "/Prog/Var" the key becomes "Prog/Var".
                for (int i=1; i< variableInfo.Address.Uri.Segments.Length; i++)
                {

                    variableName += variableInfo.Address.Uri.Segments[i];
                }

                // The result of TryGetValue is not checked, so an unknown name refreshes with id
                // left at its default value.
                cache.Mapping.TryGetValue(variableName,
                    out var id);

                // fill the cache wiht new values
                var element = cache.Refresh(id);

                // An element with no values gives BadNotReadable.
                if (element.Values == null || element.Values.Length == 0)
                {
                    return new DataSourceValue(variableInfo,
                        new DataValue(StatusCodes.BadNotReadable), callerState);
                }

                // If the root is not a ProConOSVariableInfo, the cast throws and the catch below
                // returns BadInternalError.
                var rootVariableInfo = (ProConOSVariableInfo)variableInfo.GetRootVariableInfo();
                
                string name = variableInfo.OriginalName;
                
                int indexNameSpace = -1;
                // A trailing "[n]" is split off and made relative to StartIndex. Example: "Var[3]"
                // with StartIndex 1 gives index 2 and name "Var". A non-numeric index throws
                // FormatException, which becomes BadInternalError.
                if (name.Contains("[") && name.Contains("]") && indexNameSpace == -1)
                {
                    indexNameSpace =
                        int.Parse(name.Substring(name.LastIndexOf('[') + 1).TrimEnd(']')) -
                        (int) variableInfo.StartIndex;
                    name = name.Substring(0, name.LastIndexOf("[", StringComparison.Ordinal));
                }
                // The lookup uses the name without its index, so every element of an array shares
                // one byte buffer.
                var arrayValue = ProConOSValueCache.GetValue(element, name);

                if (arrayValue == null || arrayValue.Length == 0)
                {
                    return new DataSourceValue(variableInfo,
                        new DataValue(StatusCodes.BadNotReadable), callerState);
                }

                // Only scalar elements picked by index get a byte offset. Example: index 2 of an
                // int array gives 2*4=8. Array-typed variables and names without an index start at
                // 0.
                var startIndex = indexNameSpace == -1 || variableInfo.SourceDataType.IsArray
                    ? 0
                    : indexNameSpace* ByteSerializer.SizeOf(variableInfo.SourceDataType);

                Variant value;

                // Variables without a generic OPC type decode in one call, using their own
                // Dimensions and StartIndex.
                if (variableInfo.GenericOpcType == null)
                {

                    // try to convert data.
                    value = ConvertByteArrayToVariant(arrayValue, startIndex,
                        variableInfo.SourceDataType, variableInfo.Dimensions, variableInfo.StartIndex,
                        out int _);
                }

                // ReSharper disable once HeuristicUnreachableCode
                else
                {
                    // convert values to opc value.
                    var encodeableObject = new GenericEncodeableObject(variableInfo.GenericOpcType);

                    // Fields are decoded in order from one running offset, so their byte layout
                    // must match the field order. Only simple-typed fields are decoded. Other
                    // fields leave their slot unset and do not advance the offset.
                    if (variableInfo.GenericOpcType is GenericStructureDataType genStructureData)
                    {
                        for (var i = 0; i < genStructureData.Count; i++)
                        {
                            var field = genStructureData[i];
                            if (field.TypeDescription is GenericSimpleDataType genSimpleData)
                            {
                                // The field's array length is passed as a one-element index array
                                // with the root StartIndex. A length is only used when that
                                // StartIndex is 0. Example: length 4 gives an int[] of 16 bytes.
                                // Otherwise the count comes from the remaining buffer.
                                var fieldValue = ConvertByteArrayToVariant(arrayValue, 
                                    startIndex,
                                    TypeUtils.GetSystemType(genSimpleData.BuiltInType, field.ValueRank),
                                    new[] { rootVariableInfo.StructArrayLength[i] },
                                    rootVariableInfo.StartIndex, out int fieldsize);

                                encodeableObject[i] = fieldValue;

                                // Moves past this field's bytes so the next field is decoded at
                                // the following position.
                                startIndex += fieldsize;
                            }
                        }
                    }
                    // The filled structure object becomes the value to return.
                    value = encodeableObject;
                }


                // cast to variant for return value.
                return value.IsNull
                    ? new DataSourceValue(variableInfo, new DataValue(StatusCodes.BadInternalError), callerState)
                    : new DataSourceValue(variableInfo, new DataValue(value, clock.UtcNow), callerState);
            }
            catch (StatusException statuscode)
            {
                // A StatusException keeps its own status code.
                return new DataSourceValue(variableInfo,
                    new DataValue(statuscode.StatusCode), callerState);
            }
            catch (Exception)
            {
                // Any other exception, such as a bad cast or a parse or index error, gives
                // BadInternalError.
                return new DataSourceValue(variableInfo,
                    new DataValue(StatusCodes.BadInternalError), callerState);
            }
        }
       
    }
}
