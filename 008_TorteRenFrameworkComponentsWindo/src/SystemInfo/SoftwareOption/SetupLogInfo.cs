/*
 * Extracts the option name, display name, version, release date, installation date and type, and
 * setup return value from a setup log's text with one multi-line regex. Parse walks the matches
 * from the end of the log backward, so the latest line of each kind wins. A flag mask records
 * whether the installation date, return value and version have been set, and parsing stops once
 * all three are. ParseFile reads the file through an abstracted file system and is what
 * OptionInfoFactory uses to pick the newest successful log for an option.
 */
using System;
using System.Globalization;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorteRen.Framework.Components.Windows.SystemInfo.SoftwareOption
{
    /// <summary>
    /// Information read from the setup log of an installed option.
    /// </summary>
    public class SetupLogInfo
    {
        /// <summary>
        /// Accepted layouts for both the Date= release date and the end-of-setup timestamp, tried
        /// with the invariant culture. For example, "20210314" matches yyyyMMdd, and "March 14,
        /// 2021 9:05:07" matches "MMMM d, yyyy H:mm:ss".
        /// </summary>
        internal static readonly string[] Formats =
        {
            "yyyyMMdd",
            "MMMM d, yyyy H:mm:ss",
            "M/d/yyyy h:mm:ss tt",
            "M/d/yyyy h:mm tt",
            "MM/dd/yyyy hh:mm:ss",
            "M/d/yyyy h:mm:ss",
            "M/d/yyyy hh:mm tt",
            "M/d/yyyy hh tt",
            "M/d/yyyy h:mm",
            "M/d/yyyy h:mm",
            "MM/dd/yyyy hh:mm",
            "M/dd/yyyy hh:mm",
            "MM/d/yyyy HH:mm:ss.ffffff"
        };

        /// <summary>
        /// Each match is one whole line ending in \n, of three kinds: a Version.ini key=value line,
        /// a Return value line, or a _SETUP/REINSTALL/UNINSTALL end line with its date. An example
        /// is "10:15:02 .Version.ini: Option=MyOption Version=V8.6 Build=12". Literal spaces are
        /// ignored, and since \s also matches \r, CRLF lines match too. A last line without a
        /// newline is not matched. Unlisted keys are absorbed by UnknownToken, so they do not break
        /// a version line.
        /// </summary>
        private static readonly Regex LogParserRegEx = new Regex(@"(?<VersionLine>(?<time>\d\d(:\d\d){2})\s* \.Version.ini:\s* 
                                                                  (
                                                                  (Option=       (?<Name>\S*)\s*) |
                                                                  (Version= V?(?<Version>\d+(\.\d+){0,2})\s*) |
                                                                  (Build=       (?<Build>\d*)\s*) |
                                                                  (Date=         (?<Date>\d*)\s*) |
                                                                  (OptionHMI= (?<Display>\S*)\s*) |
                                                                  (?<UnknownToken>(?<Token>\S+)= (?<TokenValue>\S*)\s*) |
                                                                  )*\n)
                                                                  |
                                                                  (?<ReturnLine>(?<time>\d\d(:\d\d){2})\s* \.Return \s* value \s* = \s* (?<Return>[-+]?\d+)\s*\n)
                                                                  |
                                                                  (?<InstallDateLine>(?<time>\d\d(:\d\d){2})\s* \.(?<type>_SETUP|REINSTALL|UNINSTALL)\.EXE\s* ends\s* at:\s* 
                                                                  (?<InstallDate>(?<month>\w*) \s* (?<day>\d{1,2})\s*,\s* (?<year>\d{4})\s* (?<time2>\d\d?(:\d\d?){2}))\s*\n)",
            RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline);

        /// <summary>
        /// Bits of Init for values already assigned through their setters.
        /// </summary>
        private Init initMask;

        private DateTime installationDate;

        private int returnValue;

        private Version version;

        [Flags]
        private enum Init
        {
            None = 0,

            InstallationDate = 1 << 0,

            Return = 1 << 1,

            Version = 1 << 2,

            /// <summary>
            /// Equals 7; the three bits are disjoint, so the sum is the same as combining them.
            /// </summary>
            Complete = InstallationDate + Return + Version
        }

        /// <summary>
        /// Gets or sets the display name of the installed option.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets the File path.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Gets the timestamp of the installation.
        /// </summary>
        public DateTime InstallationDate
        {
            get => this.installationDate;
            private set
            {
                // Any assignment, even of a default, marks the value as found, so Parse stops
                // considering older lines of that kind.
                this.initMask |= Init.InstallationDate;
                this.installationDate = value;
            }
        }

        /// <summary>
        /// Gets what kind of installation procedure has been ran (installation, maintenance mode, uninstall).
        /// </summary>
        public InstallationTypes InstallationType { get; private set; }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the Timestamp of when the setup was created.
        /// </summary>
        public DateTime ReleaseDate { get; private set; }

        /// <summary>
        /// Gets the return value of the setup procedure.
        /// </summary>
        public int ReturnValue
        {
            get => this.returnValue;
            private set
            {
                // Stays 0 when the log has no return line, so callers testing for 0 treat such a
                // log as successful.
                this.initMask |= Init.Return;
                this.returnValue = value;
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public Version Version
        {
            get => this.version;
            private set
            {
                this.initMask |= Init.Version;
                this.version = value;
            }
        }

        /// <summary>
        /// True only when all three bits are set.
        /// </summary>
        private bool IsCompleteInit => this.initMask == Init.Complete;

        private bool IsInstallationDateInit => (this.initMask & Init.InstallationDate) == Init.InstallationDate;
        private bool IsReturnInit => (this.initMask & Init.Return) == Init.Return;
        private bool IsVersionInit => (this.initMask & Init.Version) == Init.Version;

        /// <summary>
        /// Parses an entire installation log.
        /// </summary>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <returns>
        /// <see cref="SetupLogInfo"/>
        /// </returns>
        public static SetupLogInfo Parse(string content)
        {
            // Matches are in file order, so the loop runs from the last match to take the newest
            // line of each kind.
            var matches = LogParserRegEx.Matches(content);
            var res = new SetupLogInfo();
            for (var i = matches.Count - 1; i >= 0; i--)
            {
                if (res.IsCompleteInit)
                {
                    break;
                }

                var match = matches[i];
                // An end line whose date fails every format leaves the date unset, so older end
                // lines are still processed and may overwrite InstallationType; with no end line
                // it stays Setup, the enum default.
                if (match.Groups["InstallDateLine"].Success &&
                    !res.IsInstallationDateInit)
                {
                    if (match.Groups["InstallDate"].Success &&
                        DateTime.TryParseExact(
                            match.Groups["InstallDate"].Value,
                            Formats,
                            CultureInfo.InvariantCulture,
                            DateTimeStyles.None,
                            out var dt))
                    {
                        res.InstallationDate = dt;
                    }

                    if (match.Groups["type"].Success)
                    {
                        res.InstallationType = match.Groups["type"].Value switch
                        {
                            "_SETUP" => InstallationTypes.Setup,
                            "REINSTALL" => InstallationTypes.Reinstall,
                            "UNINSTALL" => InstallationTypes.Uninstall,
                            _ => res.InstallationType
                        };
                    }
                }
                else if (match.Groups["ReturnLine"].Success &&
                         !res.IsReturnInit)
                {
                    if (match.Groups["Return"].Success)
                    {
                        res.ReturnValue = int.Parse(match.Groups["Return"].Value);
                    }
                }
                else if (match.Groups["VersionLine"].Success &&
                         !res.IsVersionInit &&
                         res.Version == null)
                {
                    // Every version line processed before one yields a Version can rewrite Name,
                    // DisplayName and ReleaseDate. They therefore end up taken from that line or,
                    // if no line yields a Version, from the oldest version line.
                    if (match.Groups["Name"].Success)
                    {
                        res.Name = match.Groups["Name"].Value;
                    }

                    // DisplayName is reset to null when the line has no OptionHMI token.
                    res.DisplayName = match.Groups["Display"].Success
                        ? match.Groups["Display"].Value
                        : null;
                    if (match.Groups["Date"].Success &&
                        DateTime.TryParseExact(
                            match.Groups["Date"].Value,
                            Formats,
                            CultureInfo.InvariantCulture,
                            DateTimeStyles.None,
                            out var releaseDate))
                    {
                        res.ReleaseDate = releaseDate;
                    }

                    // Version and Build are joined before parsing. "V8.6" with Build 12 gives
                    // 8.6.12, and "8.6.0" with 12 gives 8.6.0.12. An empty Build makes "8.6.",
                    // which fails TryParse, so the version stays unset.
                    if (match.Groups["Version"].Success &&
                        match.Groups["Build"].Success &&
                        Version.TryParse(
                            match.Groups["Version"].Value + "." + match.Groups["Build"].Value,
                            out var result))
                    {
                        res.Version = result;
                    }
                }
            }

            _ = LogParserRegEx.Matches("");
            return res;
        }

        /// <summary>
        /// Parses a file.
        /// </summary>
        /// <param name="logFile">
        /// The log file.
        /// </param>
        /// <param name="fileSystem">
        /// The FileSystem.
        /// </param>
        /// <returns>
        /// <see cref="SetupLogInfo"/>
        /// </returns>
        public static SetupLogInfo ParseFile(string logFile, IFileSystem fileSystem)
        {
            // A missing file gives null, which FindSetupLogInfo filters out.
            if (!fileSystem.File.Exists(logFile))
            {
                return null;
            }

            var res = Parse(fileSystem.File.ReadAllText(logFile));
            // FilePath is set here because Parse only sees the content and leaves it unset.
            res.FilePath = logFile;
            return res;
        }

        /// <summary>
        /// Defines, what kind of installation procedure was used to install an option.
        /// </summary>
        public enum InstallationTypes
        {
            /// <summary>
            /// The Setup.
            /// </summary>
            Setup,

            /// <summary>
            /// The Reinstall.
            /// </summary>
            Reinstall,

            /// <summary>
            /// The Uninstall.
            /// </summary>
            Uninstall
        }
    }
}
