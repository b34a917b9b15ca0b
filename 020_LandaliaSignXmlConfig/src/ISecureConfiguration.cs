// A signature scheme for configuration documents: signs a document and checks a signed one.
namespace Landalia.SignXmlConfig
{
    using System.Xml;

    public interface ISecureConfiguration
    {
        string Name { get; }

        string SignXml(XmlDocument document, CertManager certManager);

        void VerifySignatureFromDocument(XmlDocument xmlDocument);

        void VerifySignatureFromDocument(XmlDocument xmlDocument, out bool hasSignature);

        void VerifySignatureFromDocument(XmlDocument xmlDocument, bool allowUnsignedDocument, out bool hasSignature);
    }
}
