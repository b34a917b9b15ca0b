/*
 * Loads the shipped application settings through the environment built from the shipped
 * configuration, with the common application data folder pointed at a path the test never creates.
 * It then checks that the trusted store path does not lie under that path.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Extensions.Configuration;
using TorteRen.Core.Application;
using TorteRen.Core.Configuration;
using Xunit;

namespace TorteRen.Starter.Tests
{
    /// The shipped OpcUaService.ApplicationSettings.xml as ApplicationInstanceCore loads it on Linux.
    public class SettingsTests
    {
        [Fact]
        public void TheSettings_Load_WhenTheFolderOfTheirStoresDoesNotExist()
        {
            string missing = Path.Combine(Path.GetTempPath(), "StarterTest-missing", "ProgramData");
            // The in-memory source is added last, so its CommonApplicationData value overrides the
            // one from the shipped configuration.
            IConfigurationRoot configuration = new ConfigurationBuilder()
                .AddConfiguration(StarterServer.Configuration())
                .AddInMemoryCollection(new Dictionary<string, string> { ["environmentParameter:CommonApplicationData"] = missing })
                .Build();

            ApplicationInstanceCore application = new ApplicationInstanceCore(new TelbeliaEnvironment(new FileSystem(), configuration), new FileSystem());

            Assert.Equal("TelbeliaOpcUaServer", application.ApplicationSettings.ApplicationName);
            Assert.DoesNotContain(missing, application.ApplicationSettings.TrustedCertificateStore.StorePath);
            Assert.EndsWith("pki/trusted", application.ApplicationSettings.TrustedCertificateStore.StorePath);
        }
    }
}
