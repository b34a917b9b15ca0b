/*
 * Builds a TelbeliaEnvironment over the real file system and a configuration of in-memory sources,
 * normally PathMapping.Default followed by test settings, where a later source wins on the same
 * key. The tests check how known folders, $(...) variables and %...% constants resolve to paths.
 * Each test instance gets its own TempFolder, deleted on Dispose, and the default settings point
 * SystemRootDirectory at it so resolved paths fall inside it. Further tests cover the None,
 * DoNotVerify and Create folder options, the preference for user over system configuration files,
 * and values read from the systemInfo and robotData sections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Extensions.Configuration;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using Xunit;

namespace TorteRen.Core.Tests
{
    public sealed class EnvironmentPathTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test instance, removed again by Dispose.
        /// </summary>
        private readonly TempFolder root = new TempFolder();

        public void Dispose() => root.Dispose();

        /// <summary>
        /// The sources the programs load: PathMapping.Default first, then the settings file.
        /// </summary>
        private TelbeliaEnvironment CreateEnvironment(IDictionary<string, string> settings, bool withDefault = true)
        {
            var builder = new ConfigurationBuilder();
            if (withDefault)
            {
                // The defaults are added first so that any key repeated in the settings source
                // added next overrides them.
                builder.AddInMemoryCollection(PathMapping.Default);
            }

            var configuration = builder.AddInMemoryCollection(settings).Build();
            return new TelbeliaEnvironment(new FileSystem(), configuration);
        }

        /// <summary>
        /// Keys under environmentParameter act as constants: SystemRootDirectory is the temp root
        /// and CommonApplicationData lies beneath it.
        /// </summary>
        private TelbeliaEnvironment CreateEnvironment() => CreateEnvironment(new Dictionary<string, string>
        {
            ["environmentParameter:SystemRootDirectory"] = root.Path,
            ["environmentParameter:CommonApplicationData"] = Path.Combine(root.Path, "common")
        });

        [Fact]
        public void KnownFolderResolvesThroughVariablesUnderTheConfiguredRoot()
        {
            var environment = CreateEnvironment();

            // DoNotVerify returns the resolved path whether or not the folder exists on disk.
            Assert.Equal(Path.Combine(root.Path, "Roboter/Config/User"),
                environment.GetFolderPath(KnownFolder.UserConfigurationDirectory, Environment.SpecialFolderOption.DoNotVerify));
            // Mada is "$(UserConfigurationDirectory)", PROD_TRACE "$(SystemLogRootDirectory)/Trace".
            Assert.Equal(Path.Combine(root.Path, "Roboter/Config/User"),
                environment.GetFolderPath(KnownFolder.Mada, Environment.SpecialFolderOption.DoNotVerify));
            // The trailing argument is appended as the last path segment after the folder's own
            // path.
            Assert.Equal(Path.Combine(root.Path, "Roboter/Log", "Trace", "x.trc"),
                environment.GetFolderPath(KnownFolder.PROD_TRACE, Environment.SpecialFolderOption.DoNotVerify, "x.trc"));
        }

        [Fact]
        public void EveryKnownFolderHasAnAbsoluteDefaultBelowTheRoot()
        {
            var environment = CreateEnvironment();

            // Every KnownFolder value is resolved, and the failure message names the folder and
            // the path it produced.
            foreach (KnownFolder folder in Enum.GetValues(typeof(KnownFolder)))
            {
                var path = environment.GetFolderPath(folder, Environment.SpecialFolderOption.DoNotVerify);
                Assert.True(path.StartsWith(root.Path, StringComparison.Ordinal), $"{folder} resolves to '{path}'");
            }
        }

        [Fact]
        public void ConstantKeepsAnAbsoluteRootWhileAPlainAbsoluteValueLosesItsSlash()
        {
            var environment = CreateEnvironment(new Dictionary<string, string>
            {
                ["environmentParameter:DataRoot"] = "/srv/krc",
                ["applicationPaths:ViaConstant"] = "%DataRoot%/sub",
                ["applicationPaths:Plain"] = "/srv/krc"
            });

            // Here the constant keeps its leading slash, giving /srv/krc/sub. The plain variable
            // value /srv/krc comes back as srv/krc. A constant written directly in the argument
            // also keeps its slash.
            Assert.Equal("/srv/krc/sub", environment.GetPath("$(ViaConstant)"));
            Assert.Equal("srv/krc", environment.GetPath("$(Plain)"));
            Assert.Equal("/srv/krc/Data", environment.GetPath("%DataRoot%/Data"));
        }

        [Fact]
        public void UnknownVariableFallsBackToTheConstantOfTheSameName()
        {
            var environment = CreateEnvironment();

            // $(SystemRootDirectory) resolves to the root constant, so appending /Data gives the
            // root's Data folder.
            Assert.Equal(Path.Combine(root.Path, "Data"), environment.GetPath("$(SystemRootDirectory)/Data"));
            // A name without macro is taken as a variable name.
            Assert.Equal(Path.Combine(root.Path, "Roboter/Log"), environment.GetPath("SystemLogRootDirectory"));
        }

        [Fact]
        public void OptionNoneFindsOnlyExistingFoldersAndCreateMakesThem()
        {
            var environment = CreateEnvironment();
            var expected = Path.Combine(root.Path, "Temp");

            // With the default option None, a folder that does not exist yet yields an empty
            // string and a null DirectoryInfo.
            Assert.Equal(string.Empty, environment.GetFolderPath(KnownFolder.Temp));
            Assert.Null(environment.GetDirectoryInfo(KnownFolder.Temp));

            // Create makes the folder and returns its path, after which None finds it too.
            Assert.Equal(expected, environment.GetFolderPath(KnownFolder.Temp, Environment.SpecialFolderOption.Create));
            Assert.True(Directory.Exists(expected));
            Assert.Equal(expected, environment.GetFolderPath(KnownFolder.Temp));
        }

        [Fact]
        public void WithoutApplicationPathsNothingResolves()
        {
            var environment = CreateEnvironment(new Dictionary<string, string>
            {
                ["environmentParameter:SystemRootDirectory"] = root.Path
            }, withDefault: false);

            // With no default mapping, the known-folder lookup returns an empty string even though
            // the root constant is set.
            Assert.Equal(string.Empty, environment.GetFolderPath(KnownFolder.SystemRootDirectory, Environment.SpecialFolderOption.DoNotVerify));
            // The unresolved text is used as it stands.
            Assert.Equal("%SystemRootDirectory%", environment.GetPath("%SystemRootDirectory%"));
        }

        [Fact]
        public void SelectKssConfigFilePrefersUserOverSystemConfiguration()
        {
            var environment = CreateEnvironment();
            var system = Path.Combine(root.Path, "Roboter/Config/System", "Common");
            var user = Path.Combine(root.Path, "Roboter/Config/User", "Common");
            Directory.CreateDirectory(system);
            File.WriteAllText(Path.Combine(system, "KLIConfig.xml"), "<KagaConfig/>");

            // While only the system copy exists it is chosen. Once a user copy is written, the
            // same call returns the user copy.
            Assert.Equal(Path.Combine(system, "KLIConfig.xml"), environment.SelectKssConfigFile("KLIConfig.xml").FullName);

            Directory.CreateDirectory(user);
            File.WriteAllText(Path.Combine(user, "KLIConfig.xml"), "<KagaConfig/>");
            Assert.Equal(Path.Combine(user, "KLIConfig.xml"), environment.SelectKssConfigFile("KLIConfig.xml").FullName);
        }

        [Fact]
        public void VersionAndRobotDataComeFromTheirSectionsOffWindows()
        {
            var environment = CreateEnvironment(new Dictionary<string, string>
            {
                ["systemInfo:Version"] = "V8.6.3 B12",
                ["systemInfo:Build"] = "12",
                ["systemInfo:KRCVersion"] = "KR C4",
                ["systemInfo:Major"] = "8",
                ["robotData:SerialNumber"] = "123456"
            });

            // KssVersion is derived from the Version value: "V8.6.3 B12" yields "8.6.3", without
            // the leading V or the build part.
            Assert.Equal("8.6.3", environment.KssVersion);
            Assert.Equal("8", environment.GetVersionInfo(VersionInfoElement.Major));
            Assert.Equal("123456", environment.RobotSerialNumber);
        }
    }
}
