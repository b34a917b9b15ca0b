/*
 * Builds a temporary folder holding one valid and one truncated .kxr resource file and points a
 * KxrResourceManager at it through an in-memory configuration. The tests then check string lookup:
 * formatting with parameters, and parameters flagged as keys being resolved themselves. They also
 * cover fallback from a regional language to its family, module names matched regardless of case,
 * and the module shortcut attribute. xUnit creates the class anew for every test, so each test
 * gets its own folder, removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Extensions.Configuration;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Core.XmlResourceManager.RuntimeClient;
using Xunit;

namespace TorteRen.Core.Tests
{
    public sealed class KxrResourceManagerTests : IDisposable
    {
        private readonly TempFolder root = new TempFolder();
        private readonly KxrResourceManager manager;

        public KxrResourceManagerTests()
        {
            // $(UserDataDirectory)\Data is one of the resource folders.
            var data = Path.Combine(root.Path, "Roboter", "Data");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "robstring.kxr"),
                "<KxrResources>" +
                "<Module Name=\"CrossMeld\" Shortcut=\"KSS\">" +
                "<Element Key=\"M_1\"><Text Language=\"en-US\">Drive {0} stopped: {1}</Text><Text Language=\"de-DE\">Antrieb {0} gestoppt: {1}</Text></Element>" +
                "<Element Key=\"Overheat\"><Text Language=\"en-US\">overheated</Text><Text Language=\"de-DE\">überhitzt</Text></Element>" +
                "</Module>" +
                "</KxrResources>");
            // The lookups below still succeed with this truncated file lying beside the valid one,
            // so a malformed resource file must not stop the others from loading.
            File.WriteAllText(Path.Combine(data, "broken.kxr"), "<KxrResources><Module");

            // Later configuration sources override earlier ones, so SystemRootDirectory from the
            // second collection replaces the default mapping's value and every mapped folder
            // resolves below the temporary root.
            var configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(PathMapping.Default)
                .AddInMemoryCollection(new Dictionary<string, string> { ["environmentParameter:SystemRootDirectory"] = root.Path })
                .Build();
            manager = new KxrResourceManager(new TelbeliaEnvironment(new FileSystem(), configuration), new FileSystem())
            {
                // The overloads that take no language argument use this culture, as the second
                // lookup in the first test shows.
                CurrentLanguage = CultureInfo.GetCultureInfo("en-US")
            };
        }

        public void Dispose() => root.Dispose();

        [Fact]
        public void ParametersAreFilledAndLookedUpInTheRequestedLanguage()
        {
            // The bool array marks which parameters are keys: "A1" is inserted as it stands, while
            // "%Overheat" is looked up in the same module and in the requested de-DE, giving
            // "überhitzt" for {1}.
            Assert.True(manager.TryGetString("CrossMeld", "M_1", "de-DE", new[] { "A1", "%Overheat" }, new[] { false, true }, out var german));
            Assert.Equal("Antrieb A1 gestoppt: überhitzt", german);

            // No language argument here, so en-US from CurrentLanguage applies;
            // "CrossMeld#Overheat" names the module of the key explicitly instead of using the
            // current one.
            Assert.True(manager.TryGetString("CrossMeld", "M_1", new[] { "A2", "CrossMeld#Overheat" }, new[] { false, true }, out var english));
            Assert.Equal("Drive A2 stopped: overheated", english);
        }

        [Fact]
        public void WithoutParametersTheFormatIsReturnedAndTheLanguageFallsBackToItsFamily()
        {
            // Lowercase "crossmeld" still finds the module, and de-AT has no text of its own, so
            // the de-DE text of the same language family comes back unformatted because no
            // parameters were given.
            Assert.True(manager.TryGetString("crossmeld", "M_1", "de-AT", out var format));
            Assert.Equal("Antrieb {0} gestoppt: {1}", format);
            // fr-FR has no text and no family member in the file, so the lookup fails and the out
            // value is null.
            Assert.False(manager.TryGetString("CrossMeld", "M_1", "fr-FR", out var missing, false));
            Assert.Null(missing);
        }

        [Fact]
        public void UnknownParameterKeysAndModulesStayAsGiven()
        {
            // A key parameter that names no element is inserted as its raw text, and the lookup
            // still reports success.
            Assert.True(manager.TryGetString("CrossMeld", "M_1", "en-US", new[] { "A3", "%Unknown" }, new[] { false, true }, out var text));
            Assert.Equal("Drive A3 stopped: %Unknown", text);
            Assert.False(manager.TryGetString("Other", "M_1", out _, false));
            Assert.True(manager.TryGetModuleShortcut("CrossMeld", out var shortcut));
            Assert.Equal("KSS", shortcut);
            Assert.False(manager.TryGetModuleShortcut("Other", out _));
        }
    }
}
