/*
 * Checks how the user rights configuration manager handles access configuration XML in its
 * configured folder. An unsigned file is reported to the error listener and leaves no rules. A
 * loaded file that is renamed while the folder is watched is either followed to its new name or
 * dropped. Each test builds an environment over a new root, writes the file and starts the
 * manager. Finally blocks then shut the manager down and delete the root, even when an assertion
 * fails.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using Landalia.AccessConfigXml;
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
        /// Holds one node rule and a permitted-to list but no signature, so the manager's read of
        /// it fails; all three tests use this text.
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
                // The Create option makes the folder exist before the file is written into it.
                string folder = environment.GetFolderPath(KnownFolder.UserConfigurationAccessConfigurationFolder, Environment.SpecialFolderOption.Create);
                File.WriteAllText(Path.Combine(folder, "Operator.xml"), UnsignedAccessConfiguration);
                RecordingErrorStateListener listener = new RecordingErrorStateListener();
                TelbeliaUserRightsConfigurationManager manager = new TelbeliaUserRightsConfigurationManager(fileSystem, listener, environment);

                manager.Startup();
                try
                {
                    // Messages is read under a lock on itself, so the check doesn't race with
                    // entries the listener adds while the manager runs.
                    Assert.True(SpinWait.SpinUntil(() => { lock (listener.Messages) return listener.Messages.Contains("LicInvalid_9"); }, TimeSpan.FromSeconds(20)));
                    // No file's rules were taken and the version stayed at 0, so the rejected file
                    // left no trace.
                    Assert.Empty(manager.UserRightsList);
                    Assert.Equal(0, manager.AccessConfigsVersion);
                }
                finally
                {
                    // Runs before the root is deleted, so the manager no longer works on that
                    // folder when it goes.
                    manager.Shutdown();
                }
            }
            finally
            {
                // true deletes the root recursively, including the written XML.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ALoadedAccessConfigurationRenamedToAnotherXmlName_KeepsItsRulesUnderTheNewName()
        {
            // Cell.xml keeps the .xml extension, so the entry must move from the old path key to
            // the new one within 20 s.
            RenameLoaded("Cell.xml", (manager, oldPath, newPath) =>
                Assert.True(SpinWait.SpinUntil(() => manager.UserRightsList.ContainsKey(newPath) && !manager.UserRightsList.ContainsKey(oldPath), TimeSpan.FromSeconds(20))));
        }

        [Fact]
        public void ALoadedAccessConfigurationRenamedToANameWithoutXml_NoLongerGrants()
        {
            // A name without .xml no longer counts: the old key must go, and the version must
            // reach 1, one change after the start.
            RenameLoaded("Operator.bak", (manager, oldPath, _) =>
                Assert.True(SpinWait.SpinUntil(() => !manager.UserRightsList.ContainsKey(oldPath) && manager.AccessConfigsVersion == 1, TimeSpan.FromSeconds(20))));
        }

        /// The file's read at start fails (it is unsigned); its rules then stand as if it had loaded, and it is renamed.
        private static void RenameLoaded(string newName, Action<TelbeliaUserRightsConfigurationManager, string, string> check)
        {
            string root = TelbeliaTestServer.NewRoot();
            try
            {
                FileSystem fileSystem = new FileSystem();
                TelbeliaEnvironment environment = new TelbeliaEnvironment(fileSystem, TelbeliaTestServer.Configuration(root));
                string folder = environment.GetFolderPath(KnownFolder.UserConfigurationAccessConfigurationFolder, Environment.SpecialFolderOption.Create);
                string oldPath = Path.Combine(folder, "Operator.xml");
                File.WriteAllText(oldPath, UnsignedAccessConfiguration);
                RecordingErrorStateListener listener = new RecordingErrorStateListener();
                TelbeliaUserRightsConfigurationManager manager = new TelbeliaUserRightsConfigurationManager(fileSystem, listener, environment);

                manager.Startup();
                try
                {
                    // The watch starts after the start's read: a probe file written again until its read fails tells that it watches.
                    Assert.True(SpinWait.SpinUntil(() => { lock (listener.Messages) return listener.Messages.Contains("LicInvalid_9"); }, TimeSpan.FromSeconds(20)));
                    // Probe.xml is empty, so each write of it fails to read as well. A recorded
                    // failure beyond the start's one proves the watch is live. Each round waits 1
                    // s for that read, within 30 s overall.
                    Assert.True(SpinWait.SpinUntil(() =>
                    {
                        File.WriteAllText(Path.Combine(folder, "Probe.xml"), string.Empty);
                        Thread.Sleep(1000);
                        lock (listener.Messages) return listener.Messages.Count(message => message == "LicInvalid_9") > 1;
                    }, TimeSpan.FromSeconds(30)));
                    // The start's read rejected the file, so its rules are placed by hand under
                    // the old path to give the rename an entry to move or drop.
                    manager.UserRightsList[oldPath] = new UserRightsFile(new UserRightsConfiguration());
                    // Moved only after the watch is confirmed, so the rename is seen.
                    File.Move(oldPath, Path.Combine(folder, newName));
                    // check gets the manager and both full paths.
                    check(manager, oldPath, Path.Combine(folder, newName));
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
