/*
 * Holds one endpoint-mapper entry parsed from a lookup response and reports how many bytes it took
 * up.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmEntry
    {
        public Guid ObjectUuid { get; set; }

        public UInt32 ReferentId { get; set; }

        public UInt32 Length { get; set; }

        public DceRpcEpmFloor[] Floor { get; set; }

        public UInt32 AnnotationOffset { get; set; }

        public UInt32 AnnotationLength { get; set; }

        public String Annotation { get; set; }
        /// <summary>
        /// The annotation length is rounded up to four, and 36 covers the fixed fields, so Length 0
        /// with annotation 5 gives 8+36=44.
        /// </summary>
        public Int32 ByteLength => (Int32)(Length + ((AnnotationLength + 3) & ~3u)) + 36;
    }
}
