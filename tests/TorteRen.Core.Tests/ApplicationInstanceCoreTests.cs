/*
 * Tests that ApplicationInstanceCore loads settings from a configuration file path set directly,
 * and expands placeholders in certificate store paths. The placeholder values come from
 * environment parameters in an in-memory configuration. Each test class instance owns a TempFolder
 * that xUnit removes by disposing the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Extensions.Configuration;
using TorteRen.Core.Application;
using TorteRen.Core.Configuration;
using Xunit;

namespace TorteRen.Core.Tests
{
    public sealed class ApplicationInstanceCoreTests : IDisposable
    {
        private readonly TempFolder root = new TempFolder();

        public void Dispose() => root.Dispose();

        [Fact]
        public void SettingsFromTheConfigurationFileGetTheirStorePathsResolved()
        {
            string common = Path.Combine(root.Path, "common");
            Directory.CreateDirectory(common);
            string settingsFile = Path.Combine(root.Path, "Given.ApplicationSettings.xml");
            File.WriteAllText(settingsFile,
                "<SecuredApplication xmlns=\"http://opcfoundation.org/UA/2011/03/SecuredApplication.xsd\">" +
                "<ApplicationName>Given</ApplicationName>" +
                "<TrustedCertificateStore><StoreType>Directory</StoreType>" +
                "<StorePath>%CommonApplicationData%/pki/trusted</StorePath></TrustedCertificateStore>" +
                "<IssuerCertificateStore><StoreType>Directory</StoreType>" +
                "<StorePath>%NoSuchFolder%/pki/issuer</StorePath></IssuerCertificateStore>" +
                "</SecuredApplication>");
            // CommonApplicationData points at the folder just created. The default
            // OpcApplicationConfiguration points at a file that doesn't exist, so the settings can
            // come only from the path set below.
            IConfigurationRoot configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["environmentParameter:CommonApplicationData"] = common,
                    ["environmentParameter:OpcApplicationConfiguration"] = Path.Combine(root.Path, "missing.xml")
                })
                .Build();
            var application = new ApplicationInstanceCore(new TelbeliaEnvironment(new FileSystem(), configuration), new FileSystem());

            // As after a /configfile switch: no settings yet, and the file is the one to load.
            application.ConfigurationFilePath = settingsFile;
            application.LoadConfiguration(true, true);

            Assert.Equal("Given", application.ApplicationSettings.ApplicationName);
            Assert.Equal(Path.Combine(common, "pki/trusted"), application.ApplicationSettings.TrustedCertificateStore.StorePath);
            // %NoSuchFolder% has no parameter, so only the path's end is checked and the handling
            // of an unknown placeholder is left open.
            Assert.EndsWith("pki/issuer", application.ApplicationSettings.IssuerCertificateStore.StorePath);
        }
    }
}
