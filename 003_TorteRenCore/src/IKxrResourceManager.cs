/*
 * Declares lookup of localized strings by module name and key, plus lookup of a module's shortcut.
 * Overloads add an explicit language id, or parameter strings with a parallel, nullable array of
 * lookup flags. Every lookup returns false on failure, the result may be null, and logIfNotFound
 * defaults to true.
 */
using System.Globalization;
using JetBrains.Annotations;

namespace TorteRen.Core
{
    public interface IKxrResourceManager
    {
        #region Properties

        CultureInfo CurrentLanguage { get; set; }

        #endregion

        #region Public Methods

        bool TryGetModuleShortcut(string moduleName, out string shortcut);

        bool TryGetString(string moduleName, string key, [CanBeNull] out string result, bool logIfNotFound = true);

        bool TryGetString(string moduleName, string key, string languageId, [CanBeNull] out string result,
            bool logIfNotFound = true);

        bool TryGetString(string moduleName, string key, string[] parameters,
            [CanBeNull] bool[] lookupParameters, [CanBeNull] out string result, bool logIfNotFound = true);

        bool TryGetString(string moduleName, string key, string languageId, string[] parameters,
            [CanBeNull] bool[] lookupParameters, [CanBeNull] out string result, bool logIfNotFound = true);

        #endregion
    }
}
