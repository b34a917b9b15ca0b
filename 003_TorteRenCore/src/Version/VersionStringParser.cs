using System.Text.RegularExpressions;

namespace TorteRen.Core.Version
{
    /// <summary>
    /// Parses version texts as the controller writes them, e.g. "V8.6.3", "8.6.3_HF1" or a major
    /// and a minor given separately.
    /// </summary>
    public static class VersionStringParser
    {
        /// <summary>
        /// An optional leading "V", one to four numeric parts, then any appendix text.
        /// </summary>
        private static readonly Regex VersionRegex = new Regex(@"^\s*[vV]?(?<Number>\d+(\.\d+){0,3})(?<Appendix>.*)$", RegexOptions.Compiled | RegexOptions.ExplicitCapture);

        /// <summary>
        /// Parses <paramref name="version"/> and appends a numeric <paramref name="revision"/> as
        /// the next part, so ("5", "4") gives 5.4 and ("8.6.3", "12") gives 8.6.3.12. A
        /// non-numeric revision, or one that does not fit in four parts, goes to the appendix.
        /// A single part gets a zero minor, so "5" gives 5.0. Returns null when the text does not
        /// start with a number; the appendix then holds the whole text.
        /// </summary>
        public static System.Version ExtendedParse(string version, string revision, out string appendix)
        {
            var match = VersionRegex.Match(version ?? string.Empty);
            if (!match.Success)
            {
                appendix = (version ?? string.Empty).Trim();
                return null;
            }

            var number = match.Groups["Number"].Value;
            appendix = match.Groups["Appendix"].Value.Trim();
            revision = revision?.Trim();
            if (!string.IsNullOrEmpty(revision))
            {
                if (number.Split('.').Length < 4 && Regex.IsMatch(revision, @"^\d+$"))
                {
                    number += "." + revision;
                }
                else
                {
                    appendix = (appendix + " " + revision).Trim();
                }
            }

            return System.Version.Parse(number.Contains('.') ? number : number + ".0");
        }
    }
}
