/*
 * Base for data items tied to a source address. Each constructor rejects a null profile, a null
 * address or an address without a Uri, lets the profile verify the address, and then fixes the
 * original name. Browse, absolute and display names are derived from that name on each read
 * through NameHandling unless a derived type sets them. The public constructor takes the name from
 * the address, while the private protected one takes explicit browse and display texts and turns
 * name handling off.
 */
using System;
using System.Diagnostics;
using System.IO;
using TorteRen.Core.Trace;
using TorteRen.Framework.DataSource;
using JetBrains.Annotations;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataInfo
{
    [DebuggerDisplay("{BrowseName} {Address,nq}")]
    public abstract class DataInfo : IDataInfo
    {
        /// <summary>
        /// Flag indicates if the <see cref="OriginalName"/> should be changed to uppercase etc.
        /// </summary>
        [Flags]
        protected enum NameHandlingFlag
        {
            None = 0,
            BrowseNameUppercase = 0x01,
            BrowseNameLowercase = 0x02,
            /// <summary>
            /// The name getters compare NameHandling with ==, so a combination of flags matches no
            /// case and leaves the original name unchanged.
            /// </summary>
            DisplayNameIsBrowseName = 0x10
        }

        /// <summary>
        /// Null until a derived type sets it; while null, AbsoluteName builds a new value on every
        /// read.
        /// </summary>
        private AbsoluteName absoluteName;
        private LocalizedText displayName;
        /// <summary>
        /// With this default the browse name keeps its original casing and the display name equals
        /// the browse name.
        /// </summary>
        protected NameHandlingFlag NameHandling { get; set; } = NameHandlingFlag.DisplayNameIsBrowseName;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataInfo"/> class.
        /// </summary>
        /// <param name="address">The address of this <see cref="IDataInfo"/>.</param>
        /// <param name="profile">The source profile of this <see cref="IDataInfo"/>.</param>
        /// <exception cref="ArgumentNullException">The address or the source profile is null.</exception>
        protected DataInfo(
            DataAddress address,
            SourceProfile profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            Address = address ?? throw new ArgumentNullException(nameof(address));
            if (address.Uri == null)
            {
                throw new ArgumentException("The address has an empty Uri !", nameof(address));
            }

            profile.VerifyAddress(address);

            try
            {
                // A fragment wins over the path; otherwise the last path segment is unescaped,
                // e.g. a path ending in my%20data.csv gives my data.csv.
                OriginalName = address.HasFragment
                    ? address.Fragment
                    : Uri.UnescapeDataString(Path.GetFileName(address.NormalizedLocalPath));
            }
            catch (Exception e)
            {
                // Any failure here is logged and rethrown, so no instance is created.
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(e, "Error!!");
                throw;
            }

            Profile = profile;
        }

        private protected DataInfo(DataAddress address, SourceProfile profile, string browseName, string displayNameText)
        {
            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            Address = address ?? throw new ArgumentNullException(nameof(address));
            if (address.Uri == null)
            {
                throw new ArgumentException("The address has an empty Uri !", nameof(address));
            }

            profile.VerifyAddress(address);

            // With handling off, the browse name is the given text exactly as passed.
            NameHandling = NameHandlingFlag.None;
            OriginalName = browseName;
            DisplayName = displayNameText;

            Profile = profile;
        }

        #region IDataInfo Methods

        /// <inheritdoc />
        public DataAddress Address { get; protected set; }

        /// <inheritdoc />
        public string Description { get; protected set; }

        /// <inheritdoc />
        public string BrowseName => AbsoluteName.Name;

        /// <inheritdoc />
        public AbsoluteName AbsoluteName
        {
            // Casing uses the invariant culture, e.g. BrowseNameUppercase turns motor1 into
            // MOTOR1.
            get =>
                absoluteName ??
                    new AbsoluteName(NameHandling == NameHandlingFlag.None ? OriginalName :
                            NameHandling == NameHandlingFlag.BrowseNameUppercase ? OriginalName.ToUpperInvariant() :
                            NameHandling == NameHandlingFlag.BrowseNameLowercase ? OriginalName.ToLowerInvariant() :
                            OriginalName, null);
            protected set => absoluteName = value;
        }

        /// <inheritdoc />
        public virtual string OriginalName { get; }

        /// <inheritdoc />
        public SourceProfile Profile { get; }

        /// <inheritdoc />
        public LocalizedText DisplayName
        {
            get => displayName ?? new LocalizedText(NameHandling == NameHandlingFlag.DisplayNameIsBrowseName
                    ? BrowseName
                    : OriginalName);
            protected set => displayName = value;
        }

        #endregion

        public override string ToString()
        {
            // An empty browse name gives just the address; otherwise the escaped braces give text
            // like {DisplayName, Address}.
            return string.IsNullOrEmpty(BrowseName) ? $"{Address}" : $"{{{DisplayName}, {Address}}}";
        }
    }
}
