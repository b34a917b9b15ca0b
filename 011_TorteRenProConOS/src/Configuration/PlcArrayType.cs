/*
 * Array variant of the PLC type model: IsArray always reads true, and it adds an element data
 * type, length and start index.
 */
using NormeTra.UaBase;

namespace TorteRen.ProConOS.Configuration
{
    /// <summary>
    ///     Describes an PLC array type
    /// </summary>
    public class PlcArrayType : PlcType
    {
        public string DataType { get; set; }

        public override bool IsArray => true;
		
        /// <summary>
        /// Stays -1 unless a length is assigned.
        /// </summary>
        public int ArrayLength { get; set; } = -1;

        public uint StartIndex { get; set; }
    }
}
