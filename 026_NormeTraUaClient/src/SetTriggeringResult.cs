using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaClient
{
    /// <summary>
    /// A result for the set triggering call
    /// </summary>
    public class SetTriggeringResult
    {
        /// <summary>
        /// The add results
        /// </summary>
        public List<StatusCode> AddResults { get; set; }

        /// <summary>
        /// The remove results
        /// </summary>
        public List<StatusCode> RemoveResults { get; set; }
    }
}
