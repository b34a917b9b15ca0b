using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using JetBrains.Annotations;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    [DebuggerDisplay("{ModulePath} {ModuleName,nq}")]
    public class ModuleScope : IEquatable<ModuleScope>
    {
        /// <summary>
        /// Matches a leading "/R1/", a trailing "/R1" with or without a final separator, or a
        /// string ending in "_R1", all ignoring case. "_R1" counts only at the very end, so a
        /// following extension such as ".dat" prevents that match.
        /// </summary>
        private static readonly Regex R1Pattern = new Regex(
            @"(^[/\\]R1[/\\])|([/\\]R1[/\\]?$)|(_R1$)", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly string modulePath;
        private bool       isConfig;
        private bool       isOperate;
        private bool       isPublic;
        private bool       isSystem;
        private string     moduleName;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ModuleScope" /> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <exception cref="System.ArgumentNullException">path</exception>
        public ModuleScope([NotNull] string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            // These spellings all denote the global scope, which has root path "/" and no module
            // name.
            switch (path)
            {
                case "":
                case "@":
                case @"/@":
                case @"\@":

                    // Global modulescope
                    this.modulePath = "/";
                    // Assigns the field directly, so the system, config and operate flags keep
                    // their default of false. The empty name alone makes IsGlobal true and
                    // DataPath empty.
                    this.moduleName = string.Empty;
                    this.IsPublic = true;
                    break;
                default:
                    var lastIndexOfSep = path.LastIndexOfAny(new[] {'\\', '/' });
                    // A separator at index 0 leaves nothing before it, so the path falls back to
                    // the root. For example, "/R1/foo.dat" gives path "/R1", name "foo" and IsR1
                    // true.
                    this.modulePath = lastIndexOfSep > 0 ? Normalize(path.Substring(0, lastIndexOfSep)) : "/";
                    // Goes through the setter so the system, config and operate flags are derived
                    // from the name without its extension.
                    this.ModuleName = Path.GetFileNameWithoutExtension(path);
                    this.IsR1       = R1Pattern.IsMatch(path);
                    break;
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ModuleScope" /> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="moduleName">Name of the module.</param>
        /// <exception cref="System.ArgumentNullException">
        /// path
        /// or
        /// moduleName
        /// </exception>
        public ModuleScope([NotNull] string path, [NotNull] string moduleName)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            // Uses the setter so the name-derived flags are set before the path is stored.
            this.ModuleName = moduleName ?? throw new ArgumentNullException(nameof(moduleName));

            this.modulePath = Normalize(path);
            // The R1 test runs on the normalized path without the module name. Backslashes are
            // already slashes here, and the "_R1" alternative can only hit the last path segment.
            this.IsR1       = R1Pattern.IsMatch(this.modulePath);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="ModuleScope" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="ModuleScope" /> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="ModuleScope" /> is equal to this instance; otherwise, <c>false</c>
        ///     .
        /// </returns>
        [Pure]
        public bool Equals(ModuleScope other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality compares only the stored path and name, ignoring case. Derived flags and
            // the computed ModulePath play no part, and GetHashCode upper-cases the same two
            // fields to stay consistent.
            return string.Equals(this.modulePath, other.modulePath, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.moduleName, other.moduleName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        ///     Gets the data path.
        /// </summary>
        /// <value>The data path.</value>
        public string DataPath =>
            this.IsGlobal
                ? string.Empty
                : this.IsR1
                    ? "/R1/" + this.ModuleName
                    : "/" + this.ModuleName;

        /// <summary>
        ///     Gets a value indicating whether this instance is global.
        /// </summary>
        /// <value><c>true</c> if this instance is global; otherwise, <c>false</c>.</value>
        public bool IsGlobal => this.IsSystem || this.isConfig || string.IsNullOrWhiteSpace(this.moduleName);

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is public.
        /// </summary>
        /// <value><c>true</c> if this instance is public; otherwise, <c>false</c>.</value>
        public bool IsPublic
        {
            // Operate, system and config modules always read as public. Setting false only clears
            // the explicit flag.
            get => this.isPublic || this.isOperate || this.isSystem || this.isConfig;
            set => this.isPublic = value;
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is r1.
        /// </summary>
        /// <value><c>true</c> if this instance is r1; otherwise, <c>false</c>.</value>
        public bool IsR1 { get; }

        /// <summary>
        ///     Gets a value indicating whether this instance is system.
        /// </summary>
        /// <value><c>true</c> if this instance is system; otherwise, <c>false</c>.</value>
        public bool IsSystem => this.isOperate || this.isSystem;

        /// <summary>
        ///     Gets or sets the name of the module.
        /// </summary>
        /// <value>The name of the module.</value>
        public string ModuleName
        {
            get => this.moduleName;
            set
            {
                // Flags are recomputed only when the name changes other than by case. A case-only
                // change keeps them, which is consistent because every flag check ignores case.
                // The first assignment always recomputes, because moduleName starts null.
                if (this.moduleName == null || !this.moduleName.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    // A null value becomes empty, so moduleName is never null after the setter
                    // runs. That keeps the ToUpperInvariant calls in the flag checks from failing.
                    this.moduleName = value ?? string.Empty;
                    this.isSystem   = IsSystemDat(this.moduleName);
                    this.isConfig   = IsConfigDat(this.moduleName);
                    this.isOperate  = IsOperateSrc(this.moduleName);
                }
                else
                {
                    // Only the casing differs here, so the new spelling is stored and the flags
                    // stay as they are.
                    this.moduleName = value;
                }
            }
        }

        /// <summary>
        ///     Gets the module path.
        /// </summary>
        /// <value>The module path.</value>
        public string ModulePath =>
            this.isOperate
                ? this.IsR1
                    ? @"/System/R1"
                    : @"/System"
                : string.IsNullOrWhiteSpace(this.moduleName)
                    ? this.modulePath
                    : !this.modulePath.Equals("/") ? this.modulePath + "/" + this.moduleName : "/" + this.moduleName;

        /// <summary>
        ///     Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise,
        ///     <c>false</c>.
        /// </returns>
        [Pure]
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj.GetType() == this.GetType() && this.Equals((ModuleScope) obj);
        }

        /// <summary>
        ///     Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        [Pure]
        public override int GetHashCode() =>
            ((this.modulePath != null ? this.modulePath.ToUpperInvariant().GetHashCode() : 0) * 397) ^
            (this.moduleName != null ? this.moduleName.ToUpperInvariant().GetHashCode() : 0);

        /// <summary>
        ///     Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        [Pure]
        public override string ToString() => string.IsNullOrEmpty(this.moduleName)
            ? this.ModuleName
            : this.ModulePath + "/" + this.ModuleName;

        /// <summary>
        ///     Determines whether [is configuration dat] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if [is configuration dat] [the specified name]; otherwise, <c>false</c>.</returns>
        [Pure]
        private static bool IsConfigDat(string name) => name.Equals("$CONFIG", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        ///     Determines whether [is operate source] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if [is operate source] [the specified name]; otherwise, <c>false</c>.</returns>
        [Pure]
        private static bool IsOperateSrc(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "$OPERATE":
                case "$OPERATE_2":
                case "$OPERATE_R1":
                    return true;
                default:
                    return false;
            }
        }

        [Pure]
        private static bool IsSystemDat(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "$OPTION":
                case "$MACHINE":
                case "$CUSTOM":
                case "$ROBCOR":
                    return true;
                default:
                    return false;
            }
        }

        [Pure]
        private static string Normalize(string path)
        {
            // Null, empty or whitespace-only input maps to the root.
            if (string.IsNullOrWhiteSpace(path))
            {
                return "/";
            }

            // Trimming whitespace comes before the separator swap, so trailing separators are
            // stripped after it. For example, " KRC\R1\ " becomes "/KRC/R1", and "/" collapses to
            // "" and returns as "/".
            var value = path.Trim()
                .Replace('\\', '/')
                .TrimEnd('/');

            return value.StartsWith("/") ? value : "/" + value;
        }
    }
}
