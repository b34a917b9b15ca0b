/*
 * A plain property bag of device identification values, with no behaviour of its own; it only
 * holds what callers assign.
 */
using TorteRen.Profinet.UaPn;

using NormeTra.UaBase;

using System;

namespace TorteRen.Profinet.Configuration
{
    public class PnIdentification
    {
        #region Properties

        /// <summary>
        /// A DateTime here, whereas LocalIM123Data keeps its date as raw text, so a caller copying
        /// between them must convert.
        /// </summary>
        public DateTime Date { get; set; }
        public string Descriptor { get; set; }
        public string HardwareRevision { get; set; }

        public PnI_M5Data IM5 { get; set; }

        public ushort IMSupported { get; set; }

        public string OrderId { get; set; }
        public uint ProfileId { get; set; }
        public ushort ProfileSpecificType { get; set; }
        public ushort RevisionCounter { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// ByteString comes from NormeTra.UaBase.
        /// </summary>
        public ByteString Signature { get; set; }
        public string SoftwareRevision { get; set; }

        public string TagFunction { get; set; }

        public string TagLocation { get; set; }

        public ushort VendorId { get; set; }

        public string Version { get; set; }

        #endregion
    }
}
