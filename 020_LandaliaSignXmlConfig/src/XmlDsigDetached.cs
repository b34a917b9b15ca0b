/*
 * Signs a copy of a configuration by wrapping it as <SignedConfig><Configuration
 * Id="ConfigID">…</Configuration></SignedConfig>. It then appends an XML-DSig Signature element
 * that references Configuration by that Id. The caller's document is left unchanged and the signed
 * text is returned; SerializationUtil.StripSignature later unwraps this layout.
 */
using System;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Landalia.SignXmlConfig
{
    public class XmlDsigDetached : BaseXmlDsig
    {
        public XmlDsigDetached(bool c14) : base(c14)
        {
        }

        public override string Name => "XmlDsigDetached " + (C14 ? "with" : "without") + " c14";

        public override string SignXml(XmlDocument document, CertManager certManager)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            if (document.DocumentElement == null)
            {
                throw new ArgumentException("The root element is missing!", nameof(document));
            }

            var wrappedXmlDocument = new XmlDocument { PreserveWhitespace = true };
            wrappedXmlDocument.AppendChild(wrappedXmlDocument.CreateElement("SignedConfig"));

            XmlElement e = wrappedXmlDocument.CreateElement("Configuration");
            // Copying through OuterXml puts only the original root element inside Configuration,
            // leaving out its declaration and other top-level nodes.
            e.InnerXml = document.DocumentElement.OuterXml;
            e.SetAttribute("Id", "ConfigID");
            wrappedXmlDocument.DocumentElement.AppendChild(e);

            SignedXml signedXml = new SignedXml(wrappedXmlDocument);
            // Reading Certificate builds CfX509Chain, which CreateKeyInfo needs on the next line.
            signedXml.SigningKey = certManager.Certificate.PrivateKey;
            signedXml.KeyInfo = CreateKeyInfo(certManager);

            // SignedXml resolves "#ConfigID" to the element whose Id is ConfigID, so only
            // Configuration and its content are digested, using SHA-256.
            Reference reference = new Reference("#ConfigID");

            reference.DigestMethod = EncryptedXml.XmlEncSHA256Url;
            if (C14)
            {
                XmlDsigC14NTransform canMeth = new XmlDsigC14NTransform();
                reference.AddTransform(canMeth);
            }

            signedXml.AddReference(reference);
            signedXml.ComputeSignature();
            XmlElement xmlDigitalSignature = signedXml.GetXml();
            // The Signature goes after Configuration, outside the signed element, so adding it
            // leaves the digest unchanged.
            wrappedXmlDocument.DocumentElement.AppendChild(wrappedXmlDocument.ImportNode(xmlDigitalSignature, true));

            return wrappedXmlDocument.OuterXml;
        }
    }
}
