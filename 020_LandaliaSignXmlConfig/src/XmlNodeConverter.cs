// Holder of the JSON-to-XML converter that SerializationUtil uses to read a JSON configuration as XML.
namespace Landalia.SignXmlConfig
{
    public static class XmlNodeConverter
    {
        public class XmlNodeConverterEx : Newtonsoft.Json.Converters.XmlNodeConverter
        {
        }
    }
}
