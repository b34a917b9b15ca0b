/*
 * Signs a configuration in place by computing an XML-DSig signature over the whole document and
 * appending the Signature element as the last child of its root. The caller's XmlDocument is
 * modified, and its new text is returned.
 */
using System;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Landalia.SignXmlConfig
{
    public class XmlDsigEnveloped : BaseXmlDsig
    {
        public XmlDsigEnveloped(bool c14) : base(c14)
        {
        }

        public override string Name => "XmlDsigEnveloped " + (C14 ? "with" : "without") + " c14";

        public override string SignXml(XmlDocument document, CertManager certManager)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            SignedXml signedXml = new SignedXml(document);
            // Reading Certificate builds the chain that CreateKeyInfo needs, so this line must
            // come first.
            signedXml.SigningKey = certManager.Certificate.PrivateKey;
            signedXml.KeyInfo = CreateKeyInfo(certManager);

            // An empty URI references the whole document. The enveloped transform leaves the
            // Signature element out of the digest, so appending it afterwards keeps the digest
            // valid.
            Reference reference = new Reference("");
            XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform(true);
            reference.AddTransform(env);

            reference.DigestMethod = EncryptedXml.XmlEncSHA256Url;
            if (C14)
            {
                XmlDsigC14NTransform canMeth = new XmlDsigC14NTransform();
                reference.AddTransform(canMeth);
            }

            signedXml.AddReference(reference);
            signedXml.ComputeSignature();
            XmlElement xmlDigitalSignature = signedXml.GetXml();
            document.DocumentElement?.AppendChild(document.ImportNode(xmlDigitalSignature, true));

            return document.OuterXml;
        }
    }
}
