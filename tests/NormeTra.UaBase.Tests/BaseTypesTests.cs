/*
 * Tests three base types, each with one call and its check: a BufferStream drawing its chunks from
 * a BufferManager, cloning an ExtensionObject whose body is XML text, and storing a data-contract
 * object in a dictionary keyed by qualified name and reading it back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using Xunit;

namespace NormeTra.UaBase.Tests
{
    public class BaseTypesTests
    {
        [Fact]
        public void BufferStream_WriteThatFillsAllChunks_Fits()
        {
            // With 100 and 2 as arguments, a 200-byte write ends exactly on the last chunk's
            // boundary (2 × 100 = 200), so no third buffer may appear.
            BufferStream stream = new BufferStream(new BufferManager("test", 10, 100), 100, 2);

            stream.Write(new byte[200], 0, 200);

            Assert.Equal(200, stream.Length);
            Assert.Equal(2, stream.Buffers.Count);
        }

        [Fact]
        public void ExtensionObject_WithXmlTextBody_Clones()
        {
            ExtensionObject extension = new ExtensionObject(new ExpandedNodeId(5001u, (ushort)2), "<Axis>1</Axis>");

            ExtensionObject clone = (ExtensionObject)extension.Clone();

            // The body went in as a string but comes out of the clone as an XmlElement.
            Assert.Equal("<Axis>1</Axis>", ((XmlElement)clone.Body).OuterXml);
        }

        [DataContract]
        public class Limits
        {
            [DataMember]
            public int Speed { get; set; }
        }

        [Fact]
        public void Extension_StoredUnderGivenName_ReadsBack()
        {
            Dictionary<XmlQualifiedName, byte[]> extensions = new Dictionary<XmlQualifiedName, byte[]>();
            XmlQualifiedName name = new XmlQualifiedName("RobotLimits", "urn:test");

            Utils.UpdateExtension<Limits>(extensions, name, new Limits { Speed = 250 });

            Assert.Equal(250, Utils.ParseExtension<Limits>(extensions, name).Speed);
        }
    }
}
