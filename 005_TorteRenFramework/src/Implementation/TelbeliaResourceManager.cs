using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TorteRen.Core;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Implementation
{
    /// <summary>
    ///     Overrides the OPC UA Toolkit default implementation for reading localized treatments.
    /// </summary>
    public class TelbeliaResourceManager : ResourceManager
    {
        #region Fields

        /// <summary>
        /// Resolves "path#key" message keys through the central translation service; both the
        /// message text and its arguments go through it.
        /// </summary>
        private readonly IKxrResourceManager kxrKxrResourceManager;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes an instance of a <see cref="ResourceManager" />.
        /// </summary>
        /// <param name="application">Current OPC UA application instance.</param>
        /// <param name="kxrKxrResourceManager">Centralized translation manager.</param>
        /// <exception cref="ArgumentNullException">if argument <paramref name="application" /> is null.</exception>
        /// <exception cref="ArgumentNullException">if argument <paramref name="kxrKxrResourceManager" /> is null.</exception>
        public TelbeliaResourceManager(ApplicationInstanceBase application, IKxrResourceManager kxrKxrResourceManager) : base(application)
        {
            if (application == null)
            {
                // The base constructor has already received the argument by this point, so this
                // check runs only after base(application) has been called.
                throw new ArgumentNullException(nameof(application));
            }

            this.kxrKxrResourceManager = kxrKxrResourceManager ??
                throw new ArgumentNullException(nameof(kxrKxrResourceManager));
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Translates a localized treatment.
        /// </summary>
        /// <param name="preferredLocales">List of preferred locales.</param>
        /// <param name="defaultText">The default localized text to translate.</param>
        /// <returns>The translated localized text.</returns>
        public LocalizedText InnerTranslate(IList<string> preferredLocales, LocalizedText defaultText)
        {
            // The text is returned unchanged when there is nothing to resolve: no text, no key, or
            // no arguments while the text is already in the client's first preferred locale (or no
            // locale was requested).
            if (defaultText == null || string.IsNullOrEmpty(defaultText.Text) || defaultText.Key == null ||
                (defaultText.Args == null || defaultText.Args.Length == 0) &&
                (preferredLocales.Count == 0 || defaultText.Locale == preferredLocales[0]))
            {
                return defaultText;
            }

            // When the key has no '#', the key itself comes back as the text and culture stays
            // null.
            var text = FindBestTranslation(preferredLocales, defaultText.Key, out var culture);
            if (text == null)
            {
                // Null means no preferred locale gave a translation; the public Translate
                // overloads then fall back to the base implementation.
                return null;
            }

            // The culture of the matched locale is used when there is one, otherwise the locale of
            // the default text, otherwise the invariant culture.
            var formatProvider = GetCultureInfo(defaultText, culture);
            if (defaultText.Args == null || defaultText.Args.Length == 0)
            {
                // Args are cleared in the result because the text is already final.
                return new LocalizedText(defaultText.Key, formatProvider.Name, text, Array.Empty<object>());
            }

            string translation;
            try
            {
                // Each argument is translated as well, so an argument can itself be a "path#key"
                // reference.
                translation = string.Format(formatProvider, text, TranslateParameters(preferredLocales, defaultText));
            }
            catch
            {
                // A malformed format string, or one that refers to more arguments than were
                // supplied, throws a FormatException; the unformatted translation is kept instead
                // of failing the whole request.
                translation = text;
            }
            return new LocalizedText(defaultText.Key, formatProvider.Name, translation, Array.Empty<object>());
        }

        /// <summary>
        ///     Tries to translate all the method input parameters.
        /// </summary>
        /// <param name="preferredLocales">List of preferred locales.</param>
        /// <param name="defaultText">The default localized text to translate.</param>
        /// <returns>An array containing the translation if exists, or the original value otherwise.</returns>
        private object[] TranslateParameters(IList<string> preferredLocales, LocalizedText defaultText)
        {
            // A null argument becomes the literal "P?", so the placeholder still gets filled. An
            // argument with no '#' comes back unchanged from FindBestTranslation, and one that
            // finds no translation falls back to its own text.
            return defaultText.Args.Select(o => o?.ToString() ?? "P?")
                              .Select(o => FindBestTranslation(preferredLocales, o, out _) ?? o)
                              .Cast<object>()
                              .ToArray();
        }

        /// <summary>
        ///     Intercepts the base method calls, var internally will replace the original resource manager.
        /// </summary>
        /// <param name="serverManager">The server instance.</param>
        public void Intercept(ServerManager serverManager)
        {
            // Reflection on a private SDK field. If the field is renamed or retyped, the check
            // below quietly skips the swap and the SDK's default manager stays in use.
            var field = typeof(ServerManager).GetField("m_resourceManager", BindingFlags.NonPublic | BindingFlags.Instance);
            if (field?.FieldType == typeof(ResourceManager))
            {
                field.SetValue(serverManager, this);
            }
        }

        /// <summary>
        ///     Translates the specified string to the specified locale.
        /// </summary>
        /// <param name="preferredLocales">List of preferred locales.</param>
        /// <param name="key">Symbolic identifier for the string.</param>
        /// <param name="text">The string to translate.</param>
        /// <param name="args">Array of arguments.</param>
        /// <returns>
        ///     The translated text. If translation is not found the original string is returned as LocalizedText's
        ///     <see cref="LocalizedText.Text" /> property.
        ///     The returned <see cref="LocalizedText" />'s <see cref="LocalizedText.Key" /> property will contain the
        ///     specified key.
        ///     The returned <see cref="LocalizedText.Locale" /> property will contain the actual locale of the string.
        /// </returns>
        public override LocalizedText Translate(IList<string> preferredLocales, string key, string text, params object[] args)
        {
            // A null locale list becomes empty, so InnerTranslate can read Count and index [0]
            // without a null check. The empty string becomes the default locale, which later falls
            // back to the invariant culture.
            return InnerTranslate(preferredLocales ?? Array.Empty<string>(), new LocalizedText(key, string.Empty, text, args)) ?? base.Translate(preferredLocales, key, text, args);
        }

        /// <summary>
        ///     Translates the specified <see cref="LocalizedText" /> to the specified locale.
        /// </summary>
        /// <param name="preferredLocales">List of preferred locales.</param>
        /// <param name="defaultText">Localized text object, defining the treatment to use.</param>
        /// <returns>
        ///     The translated text. If translation is not found the original string is returned as LocalizedText's
        ///     <see cref="LocalizedText.Text" /> property. The returned <see cref="LocalizedText" />'s <see cref="LocalizedText.Key" />
        ///     property
        ///     will contain the specified key.
        ///     The returned <see cref="LocalizedText.Locale" /> property will contain the actual locale of the string.
        /// </returns>
        public LocalizedText Translate(IList<string> preferredLocales, LocalizedText defaultText)
        {
            // Like the keyed overload, but a null defaultText is returned as is by InnerTranslate
            // rather than reaching the base call.
            return InnerTranslate(preferredLocales ?? Array.Empty<string>(), defaultText) ?? base.Translate(preferredLocales, defaultText);
        }

        /// <summary>
        ///     Gets a <see cref="CultureInfo" /> instance based on a default <see cref="LocalizedText" /> instance and an
        ///     optional specific culture.
        /// </summary>
        /// <param name="defaultText">The default localized text to translate.</param>
        /// <param name="culture">An optional specific culture.</param>
        /// <returns>A <see cref="CultureInfo" /> instance.</returns>
        private static CultureInfo GetCultureInfo(LocalizedText defaultText, CultureInfo culture)
        {
            if (culture != null)
            {
                return culture;
            }

            var locale = defaultText?.Locale ?? string.Empty;
            try
            {
                // An empty locale string gives the invariant culture; an unknown name throws,
                // which is caught below.
                return new CultureInfo(locale);
            }
            catch
            {
                return CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        ///     Finds the best resource value in the default resource dictionary for a given list of locales.
        /// </summary>
        /// <param name="preferredLocales">List of preferred locales.</param>
        /// <param name="key">The key in resources.</param>
        /// <param name="culture">The <see cref="CultureInfo" /> instance based on the found locale.</param>
        /// <returns>A string.</returns>
        private string FindBestTranslation(IList<string> preferredLocales, string key, out CultureInfo culture)
        {
            // Keys take the form "relativeFilePath#entryKey", split at the first '#'. For example,
            // "Alarms/en.res#Overheat" gives the file "Alarms/en.res" and the entry "Overheat".
            var index = key.IndexOf('#');
            culture = null;
            if (index < 0)
            {
                // single text can't be localized
                return key;
            }

            var languageFileRelativePath = key.Substring(0, index);
            var languageFileKeyTranslation = key.Substring(index + 1);

            culture = null;
            // The locales are tried in the client's order of preference, and the first hit wins.
            // The out culture is set to the culture of the matched locale when it is known, so
            // callers otherwise fall back to the locale of the default text.
            foreach (var locale in preferredLocales)
            {
                var l = locale;
                if (string.IsNullOrEmpty(l))
                {
                    // An empty locale entry is looked up as English.
                    l = "en";
                }

                if (kxrKxrResourceManager.TryGetString(languageFileRelativePath, languageFileKeyTranslation, l, out var translation, false))
                {
                    try
                    {
                        culture = new CultureInfo(l);
                    }
                    catch (CultureNotFoundException)
                    {
                        culture = null;
                    }

                    return translation;
                }
            }

            // Null is also returned for an empty locale list.
            return null;
        }

        #endregion
    }
}
