using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorteRen.Core.Configuration
{
    /// <summary>
    ///     Default reader implementation that can read items from ini-files and provide them as key/value pairs.
    /// </summary>
    public static class IniReader
    {
        /// <summary>
        ///     Parses lines read from a configuration file.
        /// </summary>
        /// <param name="lines">The lines to parse.</param>
        /// <returns>Key value list of the parsed keys and values, keys prefixed by their section.</returns>
        public static IDictionary<string, string> Parse(IEnumerable<string> lines)
        {
            // Keys ignore case. Each key is prefixed with its section as "Section:key", and keys
            // before any header go under "General".
            Dictionary<string, string> content = new Dictionary<string, string>((System.StringComparer.OrdinalIgnoreCase));
            // Aggregate threads the current section from one line to the next. The dictionary is
            // filled as a side effect.
            lines.Aggregate("General", (current, l) => ParseLine(l, current, content, null));
            return content;
        }

        /// <summary>
        ///     Parses the content of a ini-file.
        /// </summary>
        /// <param name="fileInfo">File info instance to reade content from</param>
        /// <param name="section">A section to scan. Only this section will be returned.</param>
        /// <returns>Key value list of the parsed keys and values.</returns>
        public static IDictionary<string, string> Parse(IFileInfo fileInfo, string section = null)
        {
            // This overload compares keys by case, unlike the line-based Parse. A missing file
            // gives an empty result.
            Dictionary<string, string> retContent = new Dictionary<string, string>();

            if (!fileInfo.Exists)
            {
                return retContent;
            }

            using (StreamReader reader = fileInfo.OpenText())
            {
                string currentSection = "General";
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    currentSection = ParseLine(line, currentSection, retContent, section);
                }

                return retContent;
            }
        }

        /// <summary>
        /// A line matches as a comment (';' or '#'), a [section] of word characters only, or key =
        /// value with optional quotes. Neither a key nor a value may contain '=' or '"', and an
        /// empty value does not match, so such lines are skipped.
        /// </summary>
        private static readonly Regex IniLineRegex = new Regex(@"^\s* ((?<comment>[;#].*) | (\[(?<section>\w+)\]) | (?<element> ""?(?<key>[^=""]+)""? \s* = \s* ""?(?<value>[^=""]+)""? )) \s*$",
            RegexOptions.Singleline |
            RegexOptions.IgnorePatternWhitespace |
            RegexOptions.ExplicitCapture |
            RegexOptions.Compiled);

        private static string ParseLine(string line, string currentSection, IDictionary<string, string> content, string searchSection = null)
        {
            Match parsedLine = IniLineRegex.Match(line);
            if (!parsedLine.Success || parsedLine.Groups["comment"].Success)
            {
                return currentSection;
            }

            if (parsedLine.Groups["section"].Success)
            {
                // Section names can hold only word characters, so this replacement never finds a
                // '/'.
                currentSection = parsedLine.Groups["section"].Value.Replace('/', ':');
                return currentSection;
            }

            // When a section is requested, lines outside it are skipped. Keys in that section are
            // stored without a prefix.
            if (searchSection != null && currentSection != searchSection)
            {
                return currentSection;
            }

            if (!parsedLine.Groups["element"].Success)
            {
                return currentSection;
            }

            var key = parsedLine.Groups["key"].Value.Trim();
            var value = parsedLine.Groups["value"].Value;

            // The unprefixed branch also runs when the section name is empty. Values are trimmed
            // only there, and the prefixed path keeps trailing spaces. A later duplicate key
            // overwrites an earlier one.
            if (currentSection.Length > 0 && searchSection == null)
            {
                content[currentSection + ":" + key] = value;
            }
            else
            {
                content[key] = value.Trim();
            }

            return currentSection;
        }
    }
}
