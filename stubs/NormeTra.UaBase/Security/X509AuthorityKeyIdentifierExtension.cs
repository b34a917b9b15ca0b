// Stand-in for the OPC UA SDK (NormeTra.UaBase): the authority key identifier extension (key id and issuer serial number as hex strings).
using System;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace NormeTra.UaBase
{
    public class X509AuthorityKeyIdentifierExtension : X509Extension
    {
        public X509AuthorityKeyIdentifierExtension(AsnEncodedData encodedExtension, bool critical)
            : base(encodedExtension, critical)
        {
            AsnReader sequence = new AsnReader(RawData, AsnEncodingRules.DER).ReadSequence();

            while (sequence.HasData)
            {
                Asn1Tag tag = sequence.PeekTag();

                if (tag.HasSameClassAndValue(new Asn1Tag(TagClass.ContextSpecific, 0)))
                {
                    KeyId = Convert.ToHexString(sequence.ReadOctetString(new Asn1Tag(TagClass.ContextSpecific, 0)));
                }
                else if (tag.HasSameClassAndValue(new Asn1Tag(TagClass.ContextSpecific, 2)))
                {
                    SerialNumber = Convert.ToHexString(sequence.ReadIntegerBytes(new Asn1Tag(TagClass.ContextSpecific, 2)).ToArray());
                }
                else
                {
                    sequence.ReadEncodedValue();
                }
            }
        }

        public string KeyId { get; private set; }
        public string SerialNumber { get; private set; }
    }
}
