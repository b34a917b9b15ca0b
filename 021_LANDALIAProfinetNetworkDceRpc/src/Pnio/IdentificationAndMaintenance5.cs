/*
 * Decodes an identification and maintenance 5 record: a count at offset 6, then at most one entry
 * starting at offset 8. The ushort at offset 8 picks the entry type: 52 gives a fixed 158-byte
 * IdentificationAndMaintenance5Data, and any other value gives an AssetManagementBlock built from
 * all bytes after offset 8.
 */
using System.Collections.Generic;
using System.Linq;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    /// Identification and maintenance 5 block.
    /// </summary>
    public class IdentificationAndMaintenance5 : PnioBlock
    {
        public IdentificationAndMaintenance5(byte[] data)
            : base(data)
        {
            Entries = new List<PnioBlock>();
            // This keeps the count as received, so it can exceed Entries.Count; a count of zero
            // leaves Entries empty.
            NumberOfEntries = Bytes.ReadUshort(6);

            for (var i = 0; i < NumberOfEntries; i++)
            {
                // Normally only one entry is present, ignore others
                if (i > 0)
                {
                    break;
                }

                // Any parse failure is swallowed, so Entries stays empty instead of the whole
                // block failing.
                try
                {
                    PnioBlock p;
                    if (Bytes.ReadUshort(8) == 52)
                    {
                        p = new IdentificationAndMaintenance5Data(Bytes.ReadByteArray(8, IdentificationAndMaintenance5Data.Size));
                    }
                    else
                    {
                        p = new AssetManagementBlock(Bytes.Skip(8).ToArray());
                    }

                    Entries.Add(p);
                }
                catch (System.Exception)
                {
                    // ignore
                }
            }
        }

        #region Public properties
        /// <summary>
        /// List of entries.
        /// </summary>
        public IList<PnioBlock> Entries
        {
            get;
        }

        /// <summary>
        /// Number of entries.
        /// </summary>
        public ushort NumberOfEntries
        {
            get;
        }
        #endregion
    }
}
