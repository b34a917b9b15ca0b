using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Framework.DataSource.Variable;
using NormeTra.UaBase;

namespace TorteRen.ProConOS.DataSource
{
    [UsedImplicitly]
    public class ProConOSVariableWriter : IVariableWriter<ProConOSVariableSourceProfile>
    {
        #region ctor

        /// <summary>
        /// Shared with the rest of the data source; every write goes through this cache's mapping,
        /// definitions and WriteValue.
        /// </summary>
        private readonly ProConOSValueCache cache;

        public ProConOSVariableWriter([NotNull] ProConOSValueCache cache)
        {
            this.cache = cache;
        }

        #endregion ctor

        #region IVariableWriter Members

        public ProConOSVariableSourceProfile Profile => ProConOSVariableSourceProfile.Instance;

        public Task WriteAsync(WriteParameter writeParameter)
        {
            // Runs the synchronous write on the thread pool, so a StatusException surfaces through
            // the returned task rather than at the call site.
            return Task.Run(() => { Write(writeParameter.VariableInfo, writeParameter.DataValue, writeParameter.ElementName); });
        }

        public Task WriteAsync(IEnumerable<WriteParameter> values)
        {
            // Parameters are written one after another; the first failure ends the loop and the
            // remaining parameters are not written.
            return Task.Run(() =>
                                { foreach (WriteParameter parameter in values) { Write(parameter.VariableInfo, parameter.DataValue, parameter.ElementName); } });
        }

        #endregion IVariableWriter Members

        /// <summary>
        ///     Converts the Variant-Value to Bytes
        /// </summary>
        /// <param name="value">Variant-Value</param>
        /// <returns></returns>
        private List<byte> ConvertVariantToBytes(Variant value)
        {
            // Each case appends the element bytes in BitConverter's machine byte order, one
            // element after another for arrays; a type with no case adds nothing and the list
            // comes back empty.
            BuiltInType varType = value.DataType;
            List<byte> actValues = new List<byte>();

            //taken from: https://stackoverflow.com/questions/892618/create-byte-array-using-c-sharp-bitconverter-getbytes
            switch(varType)
            {
                case BuiltInType.Boolean:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToBoolean()));
                    else
                    {
                        foreach(Boolean val in value.ToBooleanArray())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                // SByte and Byte are widened to Int16, so every element takes two bytes, e.g. -1
                // becomes FF FF and 200 becomes C8 00.
                case BuiltInType.SByte:
                    //Due to the problem that the C# SByte to int16 conversion just doesnt work if the value is segative, we have to do some weird stuff
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes((Int16)value.ToSByte()));
                    else
                    {
                        foreach(SByte val in value.ToSByteArray())
                            actValues.AddRange(BitConverter.GetBytes((Int16)val));
                    }
                    break;

                case BuiltInType.Byte:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes((Int16)value.ToByte()));
                    else
                    {
                        foreach(Byte val in value.ToByteArray())
                            actValues.AddRange(BitConverter.GetBytes((Int16)val));
                    }
                    break;

                case BuiltInType.Int16:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToInt16()));
                    else
                    {
                        foreach(Int16 val in value.ToInt16Array())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.UInt16:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToUInt16()));
                    else
                    {
                        foreach(UInt16 val in value.ToUInt16Array())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.Int32:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToInt32()));
                    else
                    {
                        foreach(Int32 val in value.ToInt32Array())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.UInt32:              
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToUInt32()));
                    else
                    {
                        foreach(UInt32 val in value.ToUInt32Array())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.Int64:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToInt64()));
                    else
                    {
                        foreach(Int64 val in value.ToInt64Array())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.UInt64:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToUInt64()));
                    else
                    {
                        foreach(UInt64 val in value.ToUInt64Array())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.Float:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToFloat()));
                    else
                    {
                        foreach(float val in value.ToFloatArray())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.Double:
                    if(!value.IsArray)
                        actValues.AddRange(BitConverter.GetBytes(value.ToDouble()));
                    else
                    {
                        foreach(Double val in value.ToDoubleArray())
                            actValues.AddRange(BitConverter.GetBytes(val));
                    }
                    break;

                case BuiltInType.ByteString:
                    // The bytes are copied as they are, with no length prefix or padding.
                    actValues.AddRange(value.ToByteString());
                    break;

                // Layout: two zero bytes, the encoded byte count as UInt16, the encoded text cut to
                // 80 bytes, zero padding up to 80 bytes, then one 0x0 byte, so every text fills the
                // same 85 bytes. "AB" gives 2 + 2 + 2 + 78 + 1 = 85 bytes.
                case BuiltInType.String:
                {
                    //Default length for strings in PLC
                    byte[] actStrLen = new byte[2];
                    //The actual content of the string we want to write, cut to the 80 bytes of the slot
                    byte[] actStr = System.Text.Encoding.Default.GetBytes(value.ToString()).Take(80).ToArray();
                    //The actual length of the string we would like to write, in encoded bytes
                    byte[] cmdInfo = BitConverter.GetBytes((UInt16)actStr.Length);
                    //The 0x0 -> otherwise strings sorrounding this won't work -> needed in PLC
                    byte[] endPos = new byte[1];

                    //Copy first the actual length
                    actValues.AddRange(actStrLen);
                    //Complete it with the max length
                    actValues.AddRange(cmdInfo);
                    //add the string itself
                    actValues.AddRange(actStr);
                    //complete the string with nothings until the default length is completed -> upcoming vars in Plc are at the right place
                    if (actStr.Length < 80)
                    {
                        // Padding is counted in encoded bytes, so the text and padding fill 80 bytes.
                        actValues.AddRange(new byte[80 - actStr.Length]);
                    }
                    //end with 0x0
                    actValues.AddRange(endPos);

                    break;
                }
            }


            return actValues;
        }

        /// <summary>
        ///     Write the value from the source
        /// </summary>
        /// <param name="variableInfo">variable info</param>
        /// <param name="value">value</param>
        /// <param name="elementName">elementName(item.Element)</param>
        private void Write(Framework.DataInfo.IVariableInfo variableInfo, DataValue value, string elementName)
        {
            // Element offset relative to the variable's StartIndex; stays 0 when the fragment
            // carries no index.
            uint actWriteIndex = 0;
            Configuration.ProConOsVariableDefinition variableDefinition = null;

            // Get the Group of the Address
            string groupName = string.Empty;
            // Segment 0 is the leading "/", so the group is the rest of the path joined together
            // and keeps its trailing slash, e.g. "/a/b/" gives "a/b/".
            for(int i = 1; i < variableInfo.Address.Uri.Segments.Length; i++)
            {
                groupName += variableInfo.Address.Uri.Segments[i];
            }
            //Get the index of the group from the ProConOSMapping
            byte groupNumber;
            // When the group is not mapped, groupNumber stays 0 and the lookup below uses group 0.
            cache.Mapping.TryGetValue(groupName, out groupNumber);
            // Get the FragmentName
            string fragmentName = elementName ?? variableInfo.Address.Fragment;

            //If the caché is there and we get the group we're looking for
            //After that we check if we the variable we are looking for is there
            //and get it.
            if(cache != null)
            {
                // If the group is not cached, variableDefinition stays null and the null check
                // below refuses the write.
                if(cache.Cache.TryGetValue(groupNumber, out var cacheElementVar))
                {                  
                    //This also should happen only if it is process data must be set completely before the writing is performed

                    //Find a possibe index from the fragment
                    if(fragmentName.Contains("[") && fragmentName.Contains("]"))
                    {
                        //Extract the IndexValue from the string
                        actWriteIndex = Convert.ToUInt32(fragmentName.Substring(fragmentName.LastIndexOf('[') + 1).TrimEnd(']')) - variableInfo.StartIndex;
                        //Remove the index and the brackets for further processing
                        fragmentName = fragmentName.Substring(0, fragmentName.LastIndexOf("[", StringComparison.Ordinal));
                    }

                    // groupName.Remove drops the trailing slash kept from the URI segments before
                    // it is compared with the definition's Group.
                    variableDefinition = cacheElementVar.Definitions?.FirstOrDefault(d => (d.Group == groupName.Remove(groupName.Length - 1)) && (d.BrowseName == fragmentName));
                }
            }

            // Null here means the group was not cached, or no definition matched both the group
            // and the browse name.
            if(variableDefinition == null)
            {
                throw new ArgumentNullException(nameof(variableDefinition));
            }

            //check PLC Syntax
            if(variableDefinition.VarIecLocation.Contains("SR") || variableDefinition.StatusList.opID == 'I' || variableDefinition.StatusList.opID == 'D')
            {
                // Variables in an "SR" location, or with an opID of 'I' or 'D', are refused before
                // any bytes are converted.
                throw new StatusException((uint)StatusCodes.BadNotWritable);
            }

            //Convert PLC data-types then read from them
            //+++pure value writing +++
            if(variableInfo.GenericOpcType is null)
            {
                //Protection against writing wrong (our internal) DataTypes
                if (variableDefinition.VarIsArray)
                {
                    // Refuses array variables whose element type has no built-in OPC UA type.
                    if (GenericTypeGenerator.ConvertInBuiltInType(variableDefinition.VarsArrayDataType) is null)
                    {
                        throw new StatusException((uint)StatusCodes.BadNotWritable);
                    }
                }

                if(variableDefinition.VarIsArray)
                {
                    // An array value is written one element per WriteValue call, each at the next
                    // index; a failure midway leaves the earlier elements already written.
                    if (value.WrappedValue.IsArray)
                    {
                        foreach (Variant val in value.WrappedValue.ToVariantArray())
                        {
                            if (!cache.WriteValue(variableDefinition, ConvertVariantToBytes(val).ToArray(), actWriteIndex))
                            {
                                throw new StatusException((uint)StatusCodes.Bad);
                            }
                            actWriteIndex++;
                        }
                        return;
                    }
                }

                //write value
                if(!cache.WriteValue(variableDefinition, ConvertVariantToBytes(value.WrappedValue).ToArray(), actWriteIndex))
                {
                    // This path covers scalars, and also array values sent to a non-array
                    // variable; those are written as one concatenated byte block.
                    throw new StatusException((uint)StatusCodes.Bad);
                }
            }
            else //+++ Struct writing +++
            {
                if(!(value.Value is ExtensionObject eo))
                {
                    // A value that is not an ExtensionObject is dropped without an error.
                    return;
                }

                if (!(eo.Body is GenericEncodeableObject genericEncodeableObject))
                {
                    throw new ArgumentNullException(nameof(genericEncodeableObject));
                }
                if(!(variableInfo.GenericOpcType is GenericStructureDataType structureDataType))
                {
                    throw new ArgumentNullException(nameof(structureDataType));
                }

                //max size for one element of a struct is 32 bit
                List<byte> concatArray = new List<byte>(structureDataType.Count * 4);

                // Fields are read by position and concatenated with no alignment or padding, so
                // the byte layout follows the structure's field order exactly.
                for(int i = 0; i < structureDataType.Count; i++)
                {
                    var actVal = genericEncodeableObject[i];
                    if (actVal.IsArray)
                    {
                        foreach(var val in actVal.ToVariantArray())
                        {
                            concatArray.AddRange(ConvertVariantToBytes(val));
                        }
                    }
                    else
                    {
                        concatArray.AddRange(ConvertVariantToBytes(actVal));
                    }
                }

                // A structure is always written whole from offset 0; any index in the fragment is
                // ignored here.
                if (!cache.WriteValue(variableDefinition, concatArray.ToArray(), 0))
                {
                    throw new StatusException((uint)StatusCodes.Bad);
                }
            }
        }
    }
}
