/*
 * Converts XML between the XmlDocument/XmlNode DOM and LINQ to XML by writing one model into a
 * writer or reader of the other. The two document conversions also copy the XML declaration
 * explicitly.
 */
namespace Landalia.SignXmlConfig
{
    using System.IO.Abstractions;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    public static class XmlExtensions
    {
        public static XDocument GetXDocument(this XmlDocument document)
        {
            var xdoc = new XDocument();
            using (var xmlWriter = xdoc.CreateWriter())
            {
                document.WriteTo(xmlWriter);
            }

            var xdecl = document.ChildNodes.OfType<XmlDeclaration>().FirstOrDefault();
            if (xdecl != null)
            {
                // The declaration's version, encoding and standalone values are carried over
                // unchanged.
                xdoc.Declaration = new XDeclaration(xdecl.Version, xdecl.Encoding, xdecl.Standalone);
            }
            return xdoc;
        }

        public static XElement GetXElement(this XmlNode node)
        {
            var xdoc = new XDocument();
            using (var xmlWriter = xdoc.CreateWriter())
            {
                node.WriteTo(xmlWriter);
            }

            // Root is the copied element when the node is an element.
            return xdoc.Root;
        }

        public static XmlDocument GetXmlDocument(this XDocument document)
        {
            using (var xmlReader = document.CreateReader())
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.Load(xmlReader);

                if (document.Declaration != null)
                {
                    XmlDeclaration xmldecl =
                        xmlDocument.CreateXmlDeclaration(document.Declaration.Version, document.Declaration.Encoding, document.Declaration.Standalone);
                    // Inserting before the first child puts the declaration ahead of the root
                    // element.
                    xmlDocument.InsertBefore(xmldecl, xmlDocument.FirstChild);
                }

                return xmlDocument;
            }
        }

        public static XmlNode GetXmlNode(this XElement element)
        {
            using (var xmlReader = element.CreateReader())
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.Load(xmlReader);
                // The new XmlDocument itself is returned, not its element, so callers reach the
                // copied element through DocumentElement.
                return xmlDocument;
            }
        }
    }
}
