using TorteRen.Framework.DataSource;
using System;

namespace TorteRen.Framework
{
    /// <summary>
    /// This is the Source profile for communication flags.
    /// </summary>
    public abstract class SourceProfile : IEquatable<SourceProfile>
    {
        // Private protected access means that only members of this class and derived classes can access.
        private protected SourceProfile(Uri baseUri, string displayName)
        {
            Uri = baseUri ?? throw new ArgumentNullException(nameof(baseUri));
            // Name is fixed to the scheme at construction and does not follow any later change.
            Name = Uri.Scheme;
            DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
        }

        /// <inheritdoc />
        public bool Equals(SourceProfile other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Profiles are equal when application, operating system flags and scheme match. Scheme
            // case is ignored, while the rest of the Uri, DisplayName and Capabilities are not
            // compared.
            return Application == other.Application && OperatingSystem == other.OperatingSystem &&
                   string.Equals(Uri.Scheme, other.Uri.Scheme, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The supported applications for communication flag creation.
        /// </summary>
        public enum AppDependency
        {
            /// <summary>
            /// Not specified.
            /// </summary>
            None,

            /// <summary>
            /// The application KSS.
            /// </summary>
            Kss,

            /// <summary>
            /// The application SunRise.
            /// </summary>
            SunRise,

            /// <summary>
            /// The application RoX.
            /// </summary>
            RoX
        }

        /// <summary>
        /// The supported operation systems for communication flag creation.
        /// </summary>
        [Flags]
        public enum OsDependency
        {
            /// <summary>
            /// Not specified.
            /// </summary>
            None = 0,

            /// <summary>
            /// The OS windows.
            /// </summary>
            Windows = 1,

            /// <summary>
            /// The OS Vx works.
            /// </summary>
            VxWorks = 1 << 1,

            /// <summary>
            /// The OS Linux.
            /// </summary>
            Linux = 1 << 2
        }

        /// <summary>
        /// Each capability is its own bit and values combine with |, e.g. Read | Write = 3.
        /// ChunkRead is bit 11 (2048).
        /// </summary>
        [Flags]
        public enum SourceCapabilities
        {
            None = 0,
            Read = 1,
            Write = 1 << 1,
            DataChangeNotify = 1 << 2,
            CreateTypeInfo = 1 << 3,
            Create = 1 << 4,
            Delete = 1 << 5,
            StructureChangeNotify = 1 << 6,
            ChunkRead = 1 << 11
        }

        /// <summary>
        /// Specifies the application dependency.
        /// </summary>
        public AppDependency Application { get; protected set; }

        public SourceCapabilities Capabilities { get; protected set; }

        /// <summary>
        /// Gets the name of the source profile.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the source profile name an kind.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets or sets the supported operating systems.
        /// </summary>
        public OsDependency OperatingSystem { get; protected set; }

        /// <summary>
        /// Gets the scheme of the source profile uri.
        /// </summary>
        public string Scheme => Uri.Scheme;

        /// <summary>
        /// Get the url address for the source profile.
        /// </summary>
        public Uri Uri { get; }

        /// <summary>
        /// Creates a data data address for the profile.
        /// </summary>
        /// <param name="uri">The uri to create the address from.</param>
        /// <returns>A data address is either an absolute or a relative url.</returns>
        public virtual DataAddress CreateAddress(System.Uri uri)
        {
            if (uri == null)
            {
                throw new System.ArgumentNullException(nameof(uri));
            }

            // A relative uri takes the scheme and base from the profile Uri, so no scheme check is
            // needed for it.
            if (!uri.IsAbsoluteUri)
            {
                // The new uri is constructed with the base uri. So a relative Uri must be absolute. (resolve relative uri)
                return new DataAddress(new Uri(Uri, uri));
            }

            // The ordinal comparison is case-sensitive, unlike the check in Equals.
            if (Uri.Scheme != uri.Scheme)
            {
                throw new ArgumentException(
                    $"Only uris with the scheme '{Uri.Scheme}' are allowed to create a valid address for this profile {this}!",
                    nameof(uri));
            }

            return new DataAddress(uri);
        }

        public DataAddress CreateAddress(string path, string fragment, string query = "")
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            var escapedPath = DataAddress.Escape(path);

            UriBuilder uriBuilder;

            // This is a plain prefix test on the scheme name, so a path such as "scheme:..." takes
            // one of the two branches below.
            if (!path.StartsWith(Uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                // An empty host gives an address that holds only the scheme and the escaped path.
                uriBuilder = new UriBuilder { Host = "", Scheme = Uri.Scheme, Path = escapedPath };
            }
            else if (escapedPath.EndsWith(Uri.Scheme + ":", StringComparison.OrdinalIgnoreCase))
            {
                uriBuilder = new UriBuilder();
                uriBuilder.Host = "";
                uriBuilder.Scheme = Uri.Scheme;
                uriBuilder.Path = "/";
            }
            else
            {
                // this case handles a url like Tafs://{upk}?{query}
                uriBuilder = new UriBuilder(escapedPath);
            }

            uriBuilder.Fragment = DataAddress.Escape(fragment);
            // The query is used as given and is not escaped. The default empty string means the
            // address has no query.
            uriBuilder.Query = query;

            // This goes through the Uri overload so the scheme check and any override of it still
            // apply.
            return CreateAddress(uriBuilder.Uri);
        }

        /// <inheritdoc />
        public virtual DataAddress CreateAddress(string path)
        {
            // Null, empty and whitespace-only paths are all rejected here.
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("The path can not be null or empty!", nameof(path));
            }

            var escapedPath = DataAddress.Escape(path);

            if (path.StartsWith(Uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                return CreateAddress(new Uri(escapedPath));
            }

            // Prefixing the scheme and a colon makes the path an absolute uri under this profile's
            // scheme; a rooted Unix path under the file scheme needs the empty authority ("file:///x").
            var separator = Uri.Scheme == System.Uri.UriSchemeFile && escapedPath.StartsWith("/") ? "://" : ":";
            return CreateAddress(new Uri(Uri.Scheme + separator + escapedPath));
        }

        /// <inheritdoc />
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

            // Objects of different runtime types never count as equal here, even when their fields
            // match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SourceProfile)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Multiply-and-xor mixes the three fields and unchecked lets the product wrap
                // instead of throwing. The scheme is upper-cased because Equals ignores scheme
                // case, so equal profiles always hash alike.
                return ((int)Application * 397 ^ (int)OperatingSystem) * 397 ^ Uri.Scheme.ToUpperInvariant().GetHashCode();
            }
        }


        public void VerifyAddress(DataAddress address)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }

            // The comparison is ordinal, so a scheme that differs only in case is rejected.
            if (address.Scheme != Uri.Scheme)
            {
                throw new ArgumentException(
                    $"The address {address.Uri} don't match the profile {Uri.Scheme}",
                    nameof(address));
            }
        }
    }
}
