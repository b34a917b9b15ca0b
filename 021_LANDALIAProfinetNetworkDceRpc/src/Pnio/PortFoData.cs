/*
 * Reads a fiber-optic port-data block. It has two UInt32 type fields at 8 and 12, followed from
 * offset 16 by nested blocks. Blocks parses those on first access and caches the array.
 * FiberOpticDiagnosisInfo scans them once for the first diagnosis block and remembers the result,
 * even when none is found.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class PortFoData : PnioBlock
    {
        private PnioBlock[] blocks;

        /// <summary>
        /// Records that the search has run, because a null fiberOpticDiagnosisInfo alone cannot
        /// tell a miss from a search not yet made. Without it, a block with no diagnosis entry
        /// would be rescanned on every access.
        /// </summary>
        private Boolean fiberOpticDiagnosisInfoTested = false;
        private FiberOpticDiagnosisInfo fiberOpticDiagnosisInfo;

        internal PortFoData(byte[] data) : base(data) { }

        public uint FiberOpticType => Bytes.ReadUint(8);

        public uint FiberOpticCableType => Bytes.ReadUint(12);

        public PnioBlock[] Blocks
        {
            get
            {
                if (this.blocks == null)
                {
                    this.blocks = PnioBlock.Parse(this.Bytes, 16);
                }

                return this.blocks;
            }
        }

        public FiberOpticDiagnosisInfo FiberOpticDiagnosisInfo
        {
            get
            {
                if (this.fiberOpticDiagnosisInfo == null && !this.fiberOpticDiagnosisInfoTested)
                {
                    foreach (PnioBlock block in Blocks)
                    {
                        if (block is FiberOpticDiagnosisInfo fo)
                        {
                            this.fiberOpticDiagnosisInfo = fo;
                            // Stops at the first match, so any later diagnosis blocks are ignored.
                            break;
                        }
                    }

                    this.fiberOpticDiagnosisInfoTested = true;
                }

                return fiberOpticDiagnosisInfo;
            }
        }
    }
}
