/*
 * Maps a JSON object with "customer" and "version" string members onto a settable class for
 * System.Text.Json.
 */
using System.Text.Json.Serialization;
using JetBrains.Annotations;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.Configuration
{
    [UsedImplicitly]
    public class VersionData
    {
        [JsonPropertyName("customer")]
        public string Customer { get; set; }

        [JsonPropertyName("version")]
        public string Version { get; set; }
    }
}
