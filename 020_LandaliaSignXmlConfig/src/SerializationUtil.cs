/*
 * Reads configuration files that may be XML or JSON, removes the signature wrapper of either
 * signed layout, and maps what remains to typed objects with XmlSerializer. ReadXmlDocument tries
 * XML first and, on a parse error, converts JSON into an XmlDocument, so later steps always work
 * on XML. StripSignature handles both signed shapes: a SignedConfig wrapper with a Configuration
 * child, and a root with an enveloped Signature child. Deserialization is strict: it returns null
 * unless the root matches the type and nothing in the input is unknown to the serializer.
 */
namespace Landalia.SignXmlConfig
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.Abstractions;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class SerializationUtil
    {
        /// <summary>
        /// Root element name given to JSON converted to XML, and the key that marks JSON already
        /// carrying that root.
        /// </summary>
        private const string DeserializeRootElementName = "RootJsonDocument";

        public SerializationUtil(IFileSystem fileSystem)
        {
            FileSystem = fileSystem;
        }

        /// <summary>
        /// All file access in this class goes through this abstraction rather than the real file
        /// system.
        /// </summary>
        private IFileSystem FileSystem { get; }

        /// <summary>
        /// The document is returned from inside the using block; disposing the writer on exit
        /// completes its content before the caller sees it.
        /// </summary>
        public static XDocument Serialize<T>(T value)
        {
            XDocument doc = new XDocument();
            using (var writer = doc.CreateWriter())
            {
                var serializer = CreateXmlSerializer<T>();
                serializer.Serialize(writer, value);
                return doc;
            }
        }

        /// <summary>
        /// Returns false rather than throwing when the root does not match T or anything is
        /// unknown. A document with no root left after stripping throws ArgumentException.
        /// </summary>
        public bool CanDeserialize<T>(XDocument doc)
            where T : class
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            XDocument strippedDocument = StripSignature(doc);

            if (strippedDocument?.Root == null)
            {
                throw new ArgumentException("The XDocument doesn't have a root element!", nameof(doc));
            }

            using (var reader = strippedDocument.Root.CreateReader())
            {
                return InnerDeserialize<T>(reader) != null;
            }
        }

        /// <summary>
        /// StripSignature works on a converted copy here, so the caller's XmlDocument keeps its
        /// signature.
        /// </summary>
        public bool CanDeserialize<T>(XmlDocument doc)
            where T : class
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            using (var reader = new XmlNodeReader(StripSignature(doc)))
            {
                return InnerDeserialize<T>(reader) != null;
            }
        }

        /// <summary>
        /// Uses the same stripping and strict rules as CanDeserialize, returning the object or
        /// null.
        /// </summary>
        public T? Deserialize<T>(XDocument doc)
            where T : class
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            XDocument strippedDocument = StripSignature(doc);
            if (strippedDocument?.Root == null)
            {
                throw new ArgumentException("The XDocument doesn't have a root element!", nameof(doc));
            }

            using (var reader = strippedDocument.Root.CreateReader())
            {
                return InnerDeserialize<T>(reader);
            }
        }

        public T? Deserialize<T>(XmlDocument doc)
            where T : class
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            using (var reader = new XmlNodeReader(StripSignature(doc)))
            {
                return InnerDeserialize<T>(reader);
            }
        }

        public XmlDocument ReadXmlDocument(string inputPath, out bool jsonFormat)
        {
            jsonFormat = false;
            using (var input = FileSystem.File.Open(inputPath, FileMode.Open, FileAccess.Read))
            {
                return ReadXmlDocument(input, out jsonFormat);
            }
        }

        public XmlDocument ReadXmlDocument(Stream input, out bool jsonFormat)
        {
            jsonFormat = false;

            // Rewinding makes parsing start at the first byte even if the stream was read before;
            // a stream that cannot seek is read from its current position.
            if (input.CanSeek)
            {
                input.Seek(0, SeekOrigin.Begin);
            }

            XmlDocument doc;

            try
            {
                // PreserveWhitespace keeps the exact text that a signature digest covers, and a
                // null XmlResolver stops DTDs and external entities from being fetched.
                doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                doc.Load(input);
            }
            catch (XmlException)
            {
                // Any XML parse error is taken to mean JSON. Invalid JSON then throws from
                // JToken.Parse, and that exception is not caught here.
                if (input.CanSeek)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }

                string json = new StreamReader(input).ReadToEnd();
                // True for {"RootJsonDocument":{"A":1}}. For {"A":1} it is false, and the
                // converter is given RootJsonDocument as the root to add. A top-level array fails
                // the cast and also gives false.
                bool jsonWithRoot = (JToken.Parse(json) as JObject)?.First?.Path == DeserializeRootElementName;

                doc = (XmlDocument) JsonConvert.DeserializeObject(json, typeof(XmlDocument), new JsonConverter[]
                {
                    new XmlNodeConverter.XmlNodeConverterEx
                    {
                        DeserializeRootElementName = jsonWithRoot ? null : DeserializeRootElementName,
                        WriteArrayAttribute = true,
                        EncodeSpecialCharacters = false
                    }
                });
                DiscardComments(doc);
                // Tells the caller that the input was JSON.
                jsonFormat = true;
            }

            return doc;
        }

        /// <summary>
        /// Converts to an XDocument, strips it and converts back; returns null when the stripped
        /// result is null.
        /// </summary>
        public XmlDocument StripSignature(XmlDocument xmlDocument) => StripSignature(xmlDocument.GetXDocument())?.GetXmlDocument();

        /// <summary>
        /// Returns a new document that holds only the payload. It returns null when there is no
        /// root, or when the SignedConfig layout has no payload element. Names are compared by
        /// local name only, so the XML-DSig namespace on Signature does not affect the match.
        /// </summary>
        public XDocument StripSignature(XDocument document)
        {
            var rootElement = document.Root;
            if (rootElement?.Name.LocalName == "SignedConfig")
            {
                var configurationElement = rootElement.Elements().FirstOrDefault(
                    element => element.Name.LocalName == "Configuration");
                // The payload is the first child element of Configuration. For example,
                // <SignedConfig><Configuration
                // Id="ConfigID"><Cfg/></Configuration><Signature/></SignedConfig> yields a
                // document rooted at Cfg.
                var fileElement = configurationElement?.Elements().FirstOrDefault();

                return fileElement != null ? new XDocument(document.Declaration, fileElement) : null;
            }

            // Only the first direct child named Signature is removed, and the removal edits the
            // document passed in; Signature elements deeper down stay.
            rootElement?.Elements().FirstOrDefault(element => element.Name.LocalName == "Signature")?.Remove();
            // Because the root still has a parent, the new XDocument receives a copy of it.
            return rootElement != null ? new XDocument(document.Declaration, rootElement) : null;
        }

        public JObject StripSignature(JObject jsonObject, out bool hasSignature)
        {
            hasSignature = true;
            switch (jsonObject.First?.Path)
            {
                case "SignedConfig":
                    // Converted signed JSON keeps the RootJsonDocument wrapper inside
                    // Configuration; the result is null when that path is missing or is not an
                    // object.
                    return (jsonObject["SignedConfig"]["Configuration"]?[DeserializeRootElementName]) as JObject;
                
                case DeserializeRootElementName:
                    if (jsonObject[DeserializeRootElementName] is JObject signedDoc)
                    {
                        // Removes Signature from the nested object in place and returns that same
                        // object.
                        signedDoc.Remove("Signature");
                        return signedDoc;
                    }

                    return null;

                default:
                    // Any other first property means the object is unsigned, and it is returned
                    // unchanged.
                    hasSignature = false;
                    break;
            }

            return jsonObject;
        }

        /// <summary>
        /// Verification in BaseXmlDsig does not depend on the subclass or its C14 flag, so this
        /// enveloped instance also verifies the SignedConfig layout. It returns whether a signature
        /// was found, and every failed check throws.
        /// </summary>
        public static bool VerifySignatureFromDocument(XmlDocument doc, bool allowUnsignedDocument = false)
        {
            XmlDsigEnveloped xmlDsigEnveloped = new XmlDsigEnveloped(true);
            xmlDsigEnveloped.VerifySignatureFromDocument(doc, allowUnsignedDocument, out bool hasSignature);
            return hasSignature;
        }

        private static XmlSerializer CreateXmlSerializer<T>()
        {
            var factory = new XmlSerializerFactory();
            return factory.CreateSerializer(typeof(T));
        }

        /// <summary>
        /// Removes each comment node from the document converted from JSON, so none reach
        /// deserialization.
        /// </summary>
        private static XmlDocument DiscardComments(XmlDocument document)
        {
            var commentNodes = document.SelectNodes("//comment()");
            if (commentNodes == null)
            {
                return document;
            }

            foreach (XmlNode node in commentNodes)
            {
                node.ParentNode?.RemoveChild(node);
            }

            return document;
        }

        private static T? InnerDeserialize<T>(XmlReader reader)
            where T : class
        {
            var serializer = CreateXmlSerializer<T>();

            // These lists record unknown elements and attributes, while unknown nodes and
            // unreferenced objects are ignored by the empty handlers below.
            var xmlElements = new System.Collections.Generic.List<XmlElementEventArgs>();
            var xmlAttributes = new System.Collections.Generic.List<XmlAttributeEventArgs>();

            serializer.UnknownNode += (_, args) => { };
            serializer.UnknownElement += (_, args) => xmlElements.Add(args);
            serializer.UnknownAttribute += (_, args) => xmlAttributes.Add(args);
            serializer.UnreferencedObject += (_, args) => { };

            // This check ensures that the XmlReader contains the element specified in
            // the type to deserialize.
            if (!serializer.CanDeserialize(reader))
            {
                return default(T);
            }

            T? result = serializer.Deserialize(reader) as T;
            // A single unknown element or attribute anywhere discards the whole result; for
            // example, one extra attribute on a nested element makes the call return null.
            if (xmlAttributes.Any() || xmlElements.Any())
            {
                return default(T);
            }

            return result;
        }
    }
}
