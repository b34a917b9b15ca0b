/*
 * Starts the server behind the licence check with a trusted operator certificate. A tampered copy
 * of a signed access configuration is placed in the watched folder before start; then the signed
 * file is dropped, and it is later overwritten with the tampered copy. After each change the test
 * waits for the rights manager's version counter and reads nodes in a new session to see which
 * reads are allowed or denied.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml;
using Libraries.Tests;
using NormeTra.UaBase;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.UserRightsManagement;
using Xunit;
using Session = NormeTra.UaClient.Session;

namespace TorteRen.Starter.Tests
{
    /// The access configurations of the server started behind the licence check: signed files in the watched folder.
    public sealed class AccessConfigurationTests
    {
        /// <summary>
        /// Grants the Operator group read access to the ParameterSet subtree of MotionDeviceSystem
        /// only. The tampered copy widens the path to all of MotionDeviceSystem.
        /// </summary>
        private const string OperatorReadsParameterSet = @"<?xml version=""1.0"" encoding=""utf-8""?>
<opcUaAccess xmlns=""http://www.landalia.com"" validBefore=""2999-12-31"">
  <descriptors>
    <node browsePath=""Objects/DeviceSet/MotionDeviceSystem/ParameterSet/#""><permissions><add permission=""r"" userGroup=""Operator"" minSampleRate=""100"" /></permissions></node>
  </descriptors>
  <permittedTo><serialNumber>123456</serialNumber></permittedTo>
</opcUaAccess>";

        [Fact]
        public void ASignedAccessConfiguration_GivesItsGroupExactlyItsRights_ATamperedOneNone()
        {
            using X509Certificate2 user = StarterServer.UserCertificate("Operator1", "operator");
            using StarterServer server = StarterServer.Prepare();
            // The Create option makes the watched folder exist before files are written into it.
            string folder = new TelbeliaEnvironment(new FileSystem(), StarterServer.Configuration())
                .GetFolderPath(KnownFolder.UserConfigurationAccessConfigurationFolder, Environment.SpecialFolderOption.Create);
            XmlDocument signed = TestSignature.Sign(OperatorReadsParameterSet);
            // Found at the start, before the signed file is dropped: a copy changed after signing to grant more.
            File.WriteAllText(Path.Combine(folder, "Tampered.xml"), signed.OuterXml.Replace("MotionDeviceSystem/ParameterSet/#", "MotionDeviceSystem/#"));
            server.Trust(user);
            server.Start();

            signed.Save(Path.Combine(folder, "Operator.xml"));

            IUserRightsConfigurationManager rights = server.Container.GetInstance<IUserRightsConfigurationManager>();
            // Rights are checked only once the counter reaches 1. SpinUntil gives up after thirty
            // seconds and returns false, which fails the assert.
            Assert.True(SpinWait.SpinUntil(() => rights.AccessConfigsVersion == 1, TimeSpan.FromSeconds(30)));
            // The robotics namespace index is looked up by URI at run time rather than fixed.
            ushort robotics = (ushort)server.Server.NamespaceUris.IndexOf("http://landalia.com/UA/Robotics/");
            using Session session = server.Connect(user);
            // A node inside the granted subtree returns its value, while a node outside it is
            // denied to the same user.
            Assert.Equal("Cell 1", Read(session, new NodeId("5000.ParameterSet.Name", robotics)).Value);
            Assert.Equal(StatusCodes.BadUserAccessDenied, Read(session, new NodeId("5000.ComponentName", robotics)).StatusCode.Code);
            session.Disconnect();

            // Overwritten in place by the tampered copy: the group keeps none of the old file's rights.
            File.Copy(Path.Combine(folder, "Tampered.xml"), Path.Combine(folder, "Operator.xml"), true);
            // After the overwrite the counter must reach 2. A new session then finds the node that
            // was readable before denied as well.
            Assert.True(SpinWait.SpinUntil(() => rights.AccessConfigsVersion == 2, TimeSpan.FromSeconds(30)));
            using Session later = server.Connect(user);
            Assert.Equal(StatusCodes.BadUserAccessDenied, Read(later, new NodeId("5000.ParameterSet.Name", robotics)).StatusCode.Code);
            later.Disconnect();
        }

        private static DataValue Read(Session session, NodeId node)
        {
            return session.Read(new[] { new ReadValueId { NodeId = node, AttributeId = Attributes.Value } })[0];
        }
    }
}
