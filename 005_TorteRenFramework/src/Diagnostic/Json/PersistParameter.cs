/*
 * Serializes a derived object to JSON by its runtime type, so subclass properties are written, not
 * only the abstract base's.
 */
using System.Text.Json;

namespace TorteRen.Framework.Diagnostic.Json
{
    public abstract class PersistParameter
    {
        #region Methods
        public string ToJson(JsonSerializerOptions settings) {
            return JsonSerializer.Serialize(
                        this,
                        this.GetType(),
                        settings);
        }
        
        public string ToJson()
        {
            return ToJson(new JsonSerializerOptions() { WriteIndented = true });
        }

        public override string ToString()
        {
            // Null options mean the System.Text.Json defaults, which give compact output, unlike
            // ToJson().
            return ToJson(null);
        }
        #endregion
    }
}
