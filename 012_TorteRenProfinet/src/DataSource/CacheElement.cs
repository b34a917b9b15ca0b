/*
 * Holds one station's cached identification and reachability state, the time of its last refresh,
 * and whether the last ping moved it into an online state.
 */
using TorteRen.Profinet.Configuration;
using TorteRen.Profinet.UaPn;
using System;

namespace TorteRen.Profinet.DataSource
{
    public class CacheElement
    {
        public PnIdentification Identification;
        public DateTime LastRefresh;
        public PnEnumDeviceState State;
        public bool StateChangeOnline;
    }
}
