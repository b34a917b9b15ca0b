using System.Net;
using System.Threading.Tasks;

namespace NormeTra.UaBase
{    
    /// <summary>
    /// Provides dns utility functions.
    /// </summary>
    public static class DnsUtils
    {
        /// <summary>
        /// Gets the host addresses.
        /// </summary>
        public static IPAddress[] GetHostAddresses(string hostName)
        {
            // Blocks the calling thread until resolution completes; a lookup failure surfaces as
            // an AggregateException from Wait.
            Task<IPAddress[]> task = Dns.GetHostAddressesAsync(hostName);
            task.Wait();
            return task.Result;
        }
        
        /// <summary>
        /// Gets the host entry.
        /// </summary>
        public static IPHostEntry GetHostEntry(string hostName)
        {
            Task<IPHostEntry> task = Dns.GetHostEntryAsync(hostName);
            task.Wait();
            return task.Result;
        }
    }
}
