using System;
using System.Linq;

namespace TorteRen.Core.Version
{
    /// <summary>
    /// Parses a version range in NuGet notation into its bounds: "[1.0,2.0)" (brackets include,
    /// parentheses exclude, an empty side is unbounded), "[1.0]" (exactly), "1.0" (at least) and
    /// the floating form "5.4.*" (at least 5.4, below 5.5).
    /// </summary>
    public static class NuGetVersionParser
    {
        public static VersionRange Parse(string range)
        {
            if (string.IsNullOrWhiteSpace(range))
            {
                throw new FormatException("An empty version range cannot be parsed.");
            }

            var text = range.Trim();
            if (text.EndsWith("*", StringComparison.Ordinal))
            {
                return ParseFloating(text);
            }

            var first = text[0];
            if (first != '[' && first != '(')
            {
                return new VersionRange(CheckVersion(text), true, null, false);
            }

            var last = text[text.Length - 1];
            if (last != ']' && last != ')')
            {
                throw new FormatException($"The version range '{range}' has no closing bracket.");
            }

            var bounds = text.Substring(1, text.Length - 2).Split(',');
            if (bounds.Length == 1)
            {
                // "[1.0]" is the only one-sided form, and it must include its version.
                if (first != '[' || last != ']')
                {
                    throw new FormatException($"The version range '{range}' must be written as [version].");
                }

                var exact = CheckVersion(bounds[0]);
                return new VersionRange(exact, true, exact, true);
            }

            if (bounds.Length != 2)
            {
                throw new FormatException($"The version range '{range}' has more than two bounds.");
            }

            var minimum = string.IsNullOrWhiteSpace(bounds[0]) ? null : CheckVersion(bounds[0]);
            var maximum = string.IsNullOrWhiteSpace(bounds[1]) ? null : CheckVersion(bounds[1]);
            return new VersionRange(minimum, minimum != null && first == '[', maximum, maximum != null && last == ']');
        }

        /// <summary>
        /// "5.4.*" becomes [5.4,5.5), "5.*" becomes [5.0,6.0) and "*" is unbounded.
        /// </summary>
        private static VersionRange ParseFloating(string text)
        {
            var fixedParts = text.Substring(0, text.Length - 1).TrimEnd('.');
            if (fixedParts.Length == 0)
            {
                return new VersionRange(null, false, null, false);
            }

            var parts = Array.ConvertAll(CheckVersion(fixedParts).Split('.'), int.Parse);
            var significant = fixedParts.Split('.').Length;
            var minimum = string.Join(".", parts);
            parts[significant - 1]++;
            var maximum = string.Join(".", parts.Take(Math.Max(significant, 2)));
            return new VersionRange(minimum, true, maximum, false);
        }

        /// <summary>
        /// A single part gets a zero minor ("5" gives "5.0"), so every bound is a valid
        /// System.Version text.
        /// </summary>
        private static string CheckVersion(string text)
        {
            var trimmed = text.Trim();
            var normalized = trimmed.Contains('.') ? trimmed : trimmed + ".0";
            if (!System.Version.TryParse(normalized, out _))
            {
                throw new FormatException($"'{text}' is not a version.");
            }

            return normalized;
        }
    }
}
