/*
 * Loads localized message texts from resource files into an in-memory table and answers lookups by
 * module, key and language. The three shorter TryGetString overloads delegate to the full one. The
 * full one finds the text through FindText and, when parameters are given, formats them in,
 * looking some of them up as keys through LookupParameter. Load and AddModules build the table on
 * the first lookup, and it is then reused without refresh, so files changed afterwards are not
 * seen. Missing texts, unreadable files and bad formats are logged and reported through the return
 * value instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Xml.Linq;
using TorteRen.Core.Configuration;
using TorteRen.Core.Trace;

namespace TorteRen.Core.XmlResourceManager.RuntimeClient
{
    /// <summary>
    /// Message texts from the *.kxr resource files in the folders of
    /// IEnvironment.GetKxrDirectories(), read once on first use. A file holds modules, each with
    /// elements and one text per language; texts take their parameters as {0}, {1}, ...:
    /// <code>
    /// &lt;KxrResources&gt;
    ///   &lt;Module Name="CrossMeld" Shortcut="KSS"&gt;
    ///     &lt;Element Key="M_1"&gt;&lt;Text Language="en-US"&gt;Stop {0}&lt;/Text&gt;&lt;/Element&gt;
    ///   &lt;/Module&gt;
    /// &lt;/KxrResources&gt;
    /// </code>
    /// The first folder and file that define a module element win.
    /// </summary>
    public sealed class KxrResourceManager : IKxrResourceManager
    {
        private readonly IEnvironment environment;
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Maps module names to modules. Lazy in its default thread-safety mode runs Load at most
        /// once, even when the first lookups come from several threads.
        /// </summary>
        private readonly Lazy<IDictionary<string, Module>> modules;

        public KxrResourceManager(IEnvironment environment, IFileSystem fileSystem)
        {
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            // Only the delegate is stored; no directory is touched until the first lookup.
            modules = new Lazy<IDictionary<string, Module>>(Load);
        }

        /// <summary>
        /// Read on each call that passes no language, so changing it redirects later lookups. Its
        /// Name, e.g. "de-DE", is the lookup key; InvariantCulture has an empty Name, which matches
        /// texts stored without a Language attribute.
        /// </summary>
        public CultureInfo CurrentLanguage { get; set; } = CultureInfo.CurrentUICulture;

        public bool TryGetModuleShortcut(string moduleName, out string shortcut)
        {
            // Returns false for a null or unknown module name and for a module that has no
            // Shortcut or an empty one.
            shortcut = moduleName != null && modules.Value.TryGetValue(moduleName, out var module) ? module.Shortcut : null;
            return !string.IsNullOrEmpty(shortcut);
        }

        public bool TryGetString(string moduleName, string key, out string result, bool logIfNotFound = true)
        {
            // An empty parameter array makes the full overload return the text unformatted, so
            // "Stop {0}" comes back with its placeholder.
            return TryGetString(moduleName, key, null, Array.Empty<string>(), null, out result, logIfNotFound);
        }

        public bool TryGetString(string moduleName, string key, string languageId, out string result, bool logIfNotFound = true)
        {
            return TryGetString(moduleName, key, languageId, Array.Empty<string>(), null, out result, logIfNotFound);
        }

        public bool TryGetString(string moduleName, string key, string[] parameters, bool[] lookupParameters, out string result, bool logIfNotFound = true)
        {
            return TryGetString(moduleName, key, null, parameters, lookupParameters, out result, logIfNotFound);
        }

        /// <summary>
        /// A parameter whose lookup flag is set is itself a key, written "Key", "%Key" or
        /// "Module#Key" (without a module, that of the message); it is replaced by its text in
        /// the same language, or kept as given when not found. Without parameters the text is
        /// returned as the raw format. The language falls back from "de-DE" to any "de" text.
        /// </summary>
        public bool TryGetString(string moduleName, string key, string languageId, string[] parameters, bool[] lookupParameters,
            out string result, bool logIfNotFound = true)
        {
            var language = string.IsNullOrEmpty(languageId) ? CurrentLanguage.Name : languageId;
            result = FindText(moduleName, key, language);
            if (result == null)
            {
                if (logIfNotFound)
                {
                    TraceModule.Warning($"Resource '{moduleName}#{key}' not found for language '{language}'.");
                }

                return false;
            }

            // Skipping string.Format here keeps texts with literal braces from failing when there
            // are no parameters.
            if (parameters == null || parameters.Length == 0)
            {
                return true;
            }

            var values = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                // A null or shorter flag array leaves the remaining parameters as plain values:
                // with three parameters and flags {true}, only the first one is looked up.
                values[i] = lookupParameters != null && i < lookupParameters.Length && lookupParameters[i]
                    ? LookupParameter(moduleName, parameters[i], language)
                    : parameters[i];
            }

            try
            {
                // On a mismatch such as "Stop {1}" with one parameter, string.Format throws,
                // result keeps the unformatted text, and the call still returns true.
                result = string.Format(CultureInfo.InvariantCulture, result, values);
            }
            catch (FormatException ex)
            {
                // The text is still useful without its parameters.
                TraceModule.Warning(ex, $"Resource '{moduleName}#{key}' does not fit its {parameters.Length} parameters.");
            }

            return true;
        }

        private string LookupParameter(string moduleName, string parameter, string language)
        {
            // Every leading '%' is stripped and the text is split at the first '#'.
            // "%CrossMeld#M_1" looks up M_1 in CrossMeld, and "%M_1" looks up M_1 in the message's
            // own module. When nothing is found, the parameter is used exactly as passed, '%'
            // included.
            var reference = parameter?.TrimStart('%') ?? string.Empty;
            var separator = reference.IndexOf('#');
            var module = separator >= 0 ? reference.Substring(0, separator) : moduleName;
            var key = separator >= 0 ? reference.Substring(separator + 1) : reference;
            return FindText(module, key, language) ?? parameter;
        }

        private string FindText(string moduleName, string key, string language)
        {
            if (moduleName == null || key == null
                || !modules.Value.TryGetValue(moduleName, out var module)
                || !module.Elements.TryGetValue(key, out var texts))
            {
                return null;
            }

            if (texts.TryGetValue(language, out var text))
            {
                return text;
            }

            // Falls back on the part before the first '-': "de-AT" with texts for "en-US" and
            // "de-DE" gives the "de-DE" text. With no match, FirstOrDefault yields a default pair
            // whose Value is null, which callers treat as not found.
            var twoLetter = language.Split('-')[0];
            return texts.FirstOrDefault(pair => string.Equals(pair.Key.Split('-')[0], twoLetter, StringComparison.OrdinalIgnoreCase)).Value;
        }

        private IDictionary<string, Module> Load()
        {
            var loaded = new Dictionary<string, Module>(StringComparer.OrdinalIgnoreCase);
            // Directories are taken in the order GetKxrDirectories returns them, so an earlier one
            // takes precedence; null, empty and missing directories are skipped.
            foreach (var directory in environment.GetKxrDirectories().Where(d => !string.IsNullOrEmpty(d) && fileSystem.Directory.Exists(d)))
            {
                // Subfolders are searched too. Sorting by full path with ordinal comparison fixes
                // the file order regardless of how the file system enumerates them.
                foreach (var file in fileSystem.Directory.EnumerateFiles(directory, "*.kxr", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    // A file that cannot be opened or parsed is logged and skipped, and the
                    // remaining files still load.
                    try
                    {
                        using (var stream = fileSystem.File.OpenRead(file))
                        {
                            AddModules(loaded, XDocument.Load(stream));
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceModule.Warning(ex, $"The resource file '{file}' can not be read!");
                    }
                }
            }

            TraceModule.Info($"Loaded {loaded.Count} resource modules.");
            return loaded;
        }

        private static void AddModules(IDictionary<string, Module> loaded, XDocument document)
        {
            foreach (var moduleElement in document.Root?.Elements("Module") ?? System.Linq.Enumerable.Empty<XElement>())
            {
                var name = (string)moduleElement.Attribute("Name");
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                if (!loaded.TryGetValue(name, out var module))
                {
                    // A module name seen again in a later file merges into the existing module
                    // instead of replacing it.
                    loaded[name] = module = new Module();
                }

                // The first non-null Shortcut sticks; an empty attribute counts as set and hides
                // later shortcuts.
                module.Shortcut ??= (string)moduleElement.Attribute("Shortcut");
                foreach (var element in moduleElement.Elements("Element"))
                {
                    var key = (string)element.Attribute("Key");
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }

                    if (!module.Elements.TryGetValue(key, out var texts))
                    {
                        module.Elements[key] = texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    }

                    foreach (var text in element.Elements("Text"))
                    {
                        // TryAdd keeps the first text per language, so a later file can add a
                        // language to an element but cannot change one already read. A Text
                        // without a Language attribute is stored under the empty string.
                        texts.TryAdd((string)text.Attribute("Language") ?? string.Empty, text.Value);
                    }
                }
            }
        }

        private sealed class Module
        {
            public string Shortcut { get; set; }

            /// <summary>
            /// Maps element key to (language to text); both levels ignore case.
            /// </summary>
            public IDictionary<string, IDictionary<string, string>> Elements { get; } =
                new Dictionary<string, IDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
