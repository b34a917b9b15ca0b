// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the resource manager that translates texts into the locales a session prefers.
using System;
using System.Collections.Generic;
using System.Globalization;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public class ResourceManager
    {
        private readonly Dictionary<string, Dictionary<string, string>> m_translations = new Dictionary<string, Dictionary<string, string>>();

        public ResourceManager(ApplicationInstanceBase application)
        {
            Application = application;
        }

        public ApplicationInstanceBase Application { get; private set; }

        /// Adds (or replaces) the text of a key in one locale.
        public void Add(string key, string locale, string text)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            lock (m_translations)
            {
                Dictionary<string, string> texts;
                if (!m_translations.TryGetValue(key, out texts))
                {
                    m_translations[key] = texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                texts[locale ?? String.Empty] = text;
            }
        }

        /// Returns the text of the key in the first preferred locale that has one (also matching the language alone), else the given text; args are formatted in.
        public virtual LocalizedText Translate(IList<string> preferredLocales, string key, string text, params object[] args)
        {
            string locale = null;
            string translated = text;

            if (key != null)
            {
                lock (m_translations)
                {
                    Dictionary<string, string> texts;
                    if (m_translations.TryGetValue(key, out texts) && preferredLocales != null)
                    {
                        foreach (string preferred in preferredLocales)
                        {
                            if (String.IsNullOrEmpty(preferred))
                            {
                                continue;
                            }

                            string found;
                            if (texts.TryGetValue(preferred, out found))
                            {
                                locale = preferred;
                                translated = found;
                                break;
                            }

                            string language = preferred.Split('-')[0];
                            foreach (KeyValuePair<string, string> entry in texts)
                            {
                                if (entry.Key.Split('-')[0].Equals(language, StringComparison.OrdinalIgnoreCase))
                                {
                                    locale = entry.Key;
                                    translated = entry.Value;
                                    break;
                                }
                            }

                            if (locale != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (args != null && args.Length > 0 && translated != null)
            {
                try
                {
                    translated = String.Format(CultureInfo.InvariantCulture, translated, args);
                }
                catch (FormatException)
                {
                }
            }

            return new LocalizedText(locale, translated);
        }

        public LocalizedText Translate(IList<string> preferredLocales, LocalizedText text)
        {
            if (text == null)
            {
                return null;
            }

            return Translate(preferredLocales, text.Key, text.Text, text.Args);
        }
    }
}
