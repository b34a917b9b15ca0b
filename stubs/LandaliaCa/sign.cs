// Signs an access configuration with the stand-ins of the maker's CAs in this folder (see README.md), for tries and
// tests: issues a signer certificate under the stand-in SignConfig CA and appends the enveloped XML signature that
// 020 verifies (SHA-256 digest, C14N, the chain signer - SignConfig CA - root CA in KeyInfo).
// dotnet run stubs/LandaliaCa/sign.cs -- <file.xml> [<signed file>]   (without a second file: signs in place)
#:package System.Security.Cryptography.Xml@10.0.1
#:property PublishAot=false
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

string folder = (string)AppContext.GetData("EntryPointFileDirectoryPath");
X509Certificate2 signCa = X509CertificateLoader.LoadCertificateFromFile(Path.Combine(folder, "landalia_Opc_UA_SignConfig_CA.der"));
using RSA caKey = RSA.Create();
caKey.ImportFromPem(File.ReadAllText(Path.Combine(folder, "landalia_Opc_UA_SignConfig_CA.key")));
using RSA key = RSA.Create(2048);
CertificateRequest request = new CertificateRequest("CN=Access configuration signer (stand-in), O=Landalia (stand-in)", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
X509Certificate2 signer = request.Create(signCa.SubjectName, X509SignatureGenerator.CreateForRSA(caKey, RSASignaturePadding.Pkcs1),
    DateTimeOffset.UtcNow, signCa.NotAfter, RandomNumberGenerator.GetBytes(8));

XmlDocument document = new XmlDocument { PreserveWhitespace = true };
document.Load(args[0]);
SignedXml signedXml = new SignedXml(document) { SigningKey = key, KeyInfo = new KeyInfo() };
Reference reference = new Reference("") { DigestMethod = SignedXml.XmlDsigSHA256Url };
reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
reference.AddTransform(new XmlDsigC14NTransform());
signedXml.AddReference(reference);
KeyInfoX509Data chain = new KeyInfoX509Data(signer);
chain.AddCertificate(signCa);
chain.AddCertificate(X509CertificateLoader.LoadCertificateFromFile(Path.Combine(folder, "landalia_Opc_UA_Root_CA.der")));
signedXml.KeyInfo.AddClause(chain);
signedXml.ComputeSignature();
document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
document.Save(args.Length > 1 ? args[1] : args[0]);
