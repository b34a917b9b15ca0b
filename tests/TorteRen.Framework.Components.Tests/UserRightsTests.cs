/*
 * Checks that the user rights configuration manager rejects an access configuration file that has
 * no signature. The test writes the file into the access configuration folder of a temporary root
 * and starts the manager. It then polls the recording error listener until it holds the
 * LicInvalid_9 message. After that the manager must hold no user rights, and its access
 * configuration version must still be 0. Shutdown and deletion of the root run in finally blocks,
 * so a failed assertion leaves no running manager and no files behind.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Threading;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Framework.Implementation;
using Xunit;

namespace TorteRen.Framework.Components.Tests
{
    public class UserRightsTests
    {
        /// <summary>
        /// Grants read on Objects/Server/# to the Operator group for any serial number; the
        /// document carries no signature element.
        /// </summary>
        private const string UnsignedAccessConfiguration = @"<?xml version=""1.0"" encoding=""utf-8""?>
<opcUaAccess xmlns=""http://www.landalia.com"" validBefore=""2999-12-31"">
  <descriptors>
    <node browsePath=""Objects/Server/#""><permissions><add permission=""r"" userGroup=""Operator"" minSampleRate=""100"" /></permissions></node>
  </descriptors>
  <permittedTo><serialNumber>*</serialNumber></permittedTo>
</opcUaAccess>";

        [Fact]
        public void AnAccessConfigurationWithoutLandaliaSignature_IsReportedAndNotApplied()
        {
            string root = TelbeliaTestServer.NewRoot();
            try
            {
                FileSystem fileSystem = new FileSystem();
                TelbeliaEnvironment environment = new TelbeliaEnvironment(fileSystem, TelbeliaTestServer.Configuration(root));
                // SpecialFolderOption.Create asks for the folder to exist on return, so the file
                // write below has a place to go.
                string folder = environment.GetFolderPath(KnownFolder.UserConfigurationAccessConfigurationFolder, Environment.SpecialFolderOption.Create);
                File.WriteAllText(Path.Combine(folder, "Operator.xml"), UnsignedAccessConfiguration);
                RecordingErrorStateListener listener = new RecordingErrorStateListener();
                TelbeliaUserRightsConfigurationManager manager = new TelbeliaUserRightsConfigurationManager(fileSystem, listener, environment);

                manager.Startup();
                try
                {
                    // The manager reports from its own work, so the test waits up to 20 seconds
                    // and looks at Messages under a lock on that list.
                    Assert.True(SpinWait.SpinUntil(() => { lock (listener.Messages) return listener.Messages.Contains("LicInvalid_9"); }, TimeSpan.FromSeconds(20)));
                    Assert.Empty(manager.UserRightsList);
                    Assert.Equal(0, manager.AccessConfigsVersion);
                }
                finally
                {
                    manager.Shutdown();
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
