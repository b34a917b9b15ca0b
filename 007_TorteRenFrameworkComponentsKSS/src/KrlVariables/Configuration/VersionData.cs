/*
 * Holds one black-list rule: a customer name, which BlackIndicator compares case-insensitively,
 * and a version range string that it parses into minimum and maximum bounds.
 */
using System.Text.Json.Serialization;
using JetBrains.Annotations;

namespace TorteRen.Framework.Components.KSS.KrlVariables.Configuration
{
    [UsedImplicitly]
    public class VersionData
    {
        /// <summary>
        /// {version: '5.4.*', customer: 'LANDALIA'}
        /// </summary>
        [JsonPropertyName("customer")]
        public string Customer { get; set; }
        [JsonPropertyName("version")]
        public string Version { get; set; }
    }
}
