using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TorteRen.Core.String
{
    /// <summary>
    /// Regex built from a wildcard list: '|' separates alternatives, '*' matches any run, '?' one
    /// character, and '/' or '\' match either separator. Matching ignores case and is anchored to
    /// the whole input.
    /// </summary>
    public class Wildcard : Regex
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="Wildcard" /> class.
        /// </summary>
        /// <param name="pattern">The wildcard pattern. (* for all, uses '|' as delimitier)</param>
        public Wildcard(string pattern = "*")
            : base(WildcardToRegex(pattern.Replace('/', '\\')), RegexOptions.IgnoreCase)
        {
            WildcardPattern = pattern;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Wildcard" /> class.
        /// </summary>
        /// <param name="pattern">The wildcard pattern. * means all, supports ? as single char wildcard</param>
        /// <param name="options">The options.</param>
        public Wildcard(string pattern, RegexOptions options)
            : base(WildcardToRegex(pattern.Replace('/', '\\')), options | RegexOptions.IgnoreCase)
        {
            WildcardPattern = pattern;
        }

        /// <summary>
        ///     Get original wild card pattern
        /// </summary>
        public string WildcardPattern { get; }

        /// <summary>
        ///     Converts the <see cref="Wildcard" /> to string, showing wildcard and the pattern.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // pattern is the protected Regex field, so this shows the wildcard next to the regex
            // it produced.
            return WildcardPattern + " -> " + pattern;
        }

        private static string WildcardToRegex(string pattern)
        {
            // use any match if no pattern was specified
            if (string.IsNullOrWhiteSpace(pattern))
            {
                // An empty or blank pattern matches anything, including the empty string.
                return "^(.*)$";
            }

            // Empty alternatives are dropped, so "a||b" acts like "a|b". A pattern made only of
            // '|' yields "^()$", which matches only an empty string.
            return WildcardToRegex(pattern.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private static string WildcardToRegex(string[] pattern)
        {
            StringBuilder sb = new StringBuilder("^(", pattern.Length * 15);
            bool firstIteration = true;
            foreach (string p in pattern)
            {
                if (!firstIteration)
                {
                    sb.Append('|');
                }

                firstIteration = false;

                sb.Append('(');
                // Replacement order matters: Escape turns '*' into "\*" and '?' into "\?", and
                // those must be replaced before the bare "\\" separator. Example: "logs\*.txt"
                // becomes "logs[\\/].*\.txt".
                string regexSubsection = Regex.Escape(p).Replace("\\*", ".*").Replace("\\?", ".").Replace(@"\\", @"[\\/]");
                sb.Append(regexSubsection);
                sb.Append(')');
            }

            sb.Append(")$");

            return sb.ToString();
        }
    }
}
