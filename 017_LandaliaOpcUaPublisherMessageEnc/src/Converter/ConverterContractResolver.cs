/*
 * Attaches a custom converter to the JSON contract of selected OPC UA and system types; every
 * other type keeps Json.NET's default contract. DefaultContractResolver caches contracts per type,
 * so CreateContract runs once per type for a given resolver and the chosen converter is then
 * reused.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json.Converter
{
    /// <summary>
    /// A json contract resolver which overrides chosen object converters for some types.
    /// </summary>
    internal class ConverterContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// One shared instance lets every serializer using it share the same per-type contract
        /// cache.
        /// </summary>
        public static readonly ConverterContractResolver Instance = new ConverterContractResolver();

        protected override JsonContract CreateContract(Type objectType)
        {
            // The default contract is built first so member handling stays as Json.NET derives it;
            // only its Converter is replaced.
            var contract = base.CreateContract(objectType);

            // Matching is on the exact type, so derived types or a nullable DateTime? fall through
            // and get no converter here.
            if (objectType == typeof(Variant))
            {
                contract.Converter = new VariantConverter();
            }
            else if (objectType == typeof(ExtensionObject))
            {
                contract.Converter = new ExtensionObjectConverter();
            }
            else if (objectType == typeof(StatusCode))
            {
                contract.Converter = new StatusCodeConverter();
            }
            else if (objectType == typeof(LocalizedText))
            {
                contract.Converter = new LocalizedTextConverter();
            }
            else if (objectType == typeof(DateTime))
            {
                // DateTime values are written as ISO 8601 text.
                contract.Converter = new IsoDateTimeConverter();
            }
            else if (objectType == typeof(Version))
            {
                contract.Converter = new VersionConverter();
            }
            else if (objectType == typeof(ByteString))
            {
                contract.Converter = new ByteStringConverter();
            }
            else if (objectType == typeof(byte[]))
            {
                // Plain byte[] goes to Base64, while ByteString above goes to UTF-8 text.
                contract.Converter = new ByteArrayConverter();
            }

            return contract;
        }
    }
}
