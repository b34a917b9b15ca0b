using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace TorteRen.Framework.Components.KSS.KrlVariables.Configuration
{
    /// <summary>
    /// Maps a variable identifier suffix to its per-customer version rules.
    /// </summary>
    public class BlackListConfiguration
    {
        /// <summary>
        /// { black_data: {Identifier: [ { version: '5.4.*', customer: 'LANDALIA'}, {version: '5.*', customer: 'MELLETOR'} ] } }
        /// </summary>
        [JsonPropertyName("black_data")]
        public IDictionary<string, VersionData[]> BlackData { get; set; }
    }
}
