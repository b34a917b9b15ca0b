/*
 * Checks that KagaConfig.Parse keeps every NAT element in document order, each with its own
 * GlobalInterface and the Ip of its StandardGateway child, so two elements give two distinct
 * entries.
 */
using System.Linq;
using System.Xml.Linq;
using TorteRen.Core.Configuration.XmlSchemaTypes.KagaConfig;
using Xunit;

namespace TorteRen.Core.Tests
{
    public sealed class KagaConfigTests
    {
        [Fact]
        public void ParseKeepsTheSettingsOfEachNatElement()
        {
            KagaConfig config = KagaConfig.Parse(XDocument.Parse(
                "<KagaConfig><NAT GlobalInterface=\"eth0\"><StandardGateway Ip=\"10.0.0.1\"/></NAT>" +
                "<NAT GlobalInterface=\"eth1\"><StandardGateway Ip=\"10.0.1.1\"/></NAT></KagaConfig>"));

            Assert.Equal(new[] { "eth0", "eth1" }, config.NatList.Select(nat => nat.GlobalInterface));
            Assert.Equal(new[] { "10.0.0.1", "10.0.1.1" }, config.NatList.Select(nat => nat.StandardGatewayIp));
        }
    }
}
