using TorteRen.Core.Trace;
using TorteRen.Core.Uri;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using NormeTra.UaBase;

namespace TorteRen.Framework.DataSource
{
    /// <summary>
    /// The data source address is a file system like address. It consists of a scheme, the path and a fragment. 
    /// The path defines the node which is addressed. The fragment can used to address child nodes which are 
    /// part of the value returned by of the node.
    /// </summary>
    [DebuggerDisplay("{Uri.AbsoluteUri,nq}")]
    public class DataAddress : IEquatable<DataAddress>
    {
        /// <summary>
        /// Selects Base64 of the UTF-8 text for virtual identifiers. CreateNodeId and
        /// SplitVirtualNodeId both read this flag, so identifiers only round-trip while it has the
        /// same value in both directions.
        /// </summary>
        private static bool encodeBase64;

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAddress"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="uri"/> is <c>null</c>.</exception>
        public DataAddress(Uri uri)
        {
            // Null is rejected here, so every member can use Uri without a null check.
            Uri = uri ?? throw new ArgumentNullException(nameof(uri));
        }

        #endregion Construction


        #region Properties

        /// <summary>
        /// For internal use only! Returns the absolute path of the address in escaped form like it is raw written
        /// in the address.
        /// </summary>
        public string AbsolutePath => Uri.AbsolutePath;

        /// <summary>
        /// Gets the display name of the data address. Special characters are unescaped so the displayed form 
        /// is more userfriendly.
        /// </summary>
        public string DisplayName => Uri.UnescapeDataString(Uri.AbsoluteUri);

        /// <summary>
        /// Returns the unescaped fragment of the uri, if existing, otherwise empty string is returned.
        /// </summary>
        public string Fragment
            => Uri.Fragment == string.Empty
                   ? string.Empty
                   : Uri.UnescapeDataString(Uri.Fragment.Substring(1));

        /// <summary>
        /// Specifies whether the IIdentifier has a fragment.
        /// </summary>
        public bool HasFragment => Uri.Fragment != string.Empty;

        /// <summary>
        /// Specifies whether the data source IIdentifier has a query.
        /// </summary>
        public bool HasQuery => Uri.Query != string.Empty;

        /// <summary>
        /// Gets a value indicating whether this data source address is the root i.e. the address has no path defined. 
        /// It could have a fragment.
        /// </summary>
        public bool IsRoot => (!HasFragment && string.IsNullOrEmpty(Uri.LocalPath)) ||
                              Uri.LocalPath == "/" || 
                              Uri.LocalPath == "\\";

        /// <summary>
        /// For internal use only! Returns the local path of the address in escaped form like it is raw written
        /// in the address.
        /// </summary>
        public string LocalPath => Uri.LocalPath;

        /// <summary>
        /// Gets the path component in normalized form and unescaped, i.e. "/","\" is converted to "/", 
        /// components are split by "/", with no trailing slash "/" and special characters are unescaped..
        /// For example: if Path is "..\folder1\folder2\" then the normalized path contains 
        /// { "..", "folder1", "folder2" }.
        /// </summary>
        public string NormalizedLocalPath => Uri.UnescapeDataString(Uri.LocalPath.Replace('\\', '/').TrimEnd('/'));

        /// <summary>
        /// Returns the unescaped query of the uri, if existing, otherwise empty string is returned.
        /// </summary>
        public string Query
            => Uri.Query == string.Empty
                   ? string.Empty
                   : Uri.UnescapeDataString(Uri.Query.Substring(1));

        /// <summary>
        /// Returns the scheme of the address if present, otherwise empty string is returned.
        /// </summary>
        public string Scheme => Uri.Scheme;

        /// <summary>
        /// Returns the uri component of the data address. See <see cref="System.Uri"/> for more information.
        /// </summary>
        public Uri Uri { get; }

        #endregion Properties


        #region Methods

        #region Escape

        /// <summary>
        /// Escapes the specified path to avoid problems when using this string as path inside the data address. 
        /// For instance "#" indicates the start of a fragment and ";" is used as separator for the nodes attribute.
        /// Both characters must be escaped if they are used inside a file or directory name.
        /// </summary>
        public static string Escape(string path)
        {
            // Only '#' and ';' are replaced. Null and empty input is returned unchanged.
            return string.IsNullOrEmpty(path) ? path : path.Replace("#", "%23").Replace(";", "%3B");
        }

        #endregion Escape


        #region FromVirtualNodeId

        /// <summary>
        /// Converts the specified NodeId of a virtual node into a data structure which can be referenced 
        /// by any data model provider or node manager.
        /// </summary>
        public static DataAddress FromVirtualNodeId(ExpandedNodeId nodeId)
        {
            // Returns null for identifiers that are not virtual. The Uri constructor throws if the
            // URI part is malformed.
            if (!SplitVirtualNodeId(nodeId, out _, out string addressUri)) return null;
            return new DataAddress(new Uri(addressUri));
        }

        #endregion FromVirtualNodeId


        #region GetBrowsePath

        /// <summary> 
        /// Returns the path of the specified address in normalized form, i.e. "/","\" is converted to "/",
        /// components are split by "/", with no trailing slash "/" and special characters are unescaped.
        /// For example: if BrowsePath is ".\folder1/folder2\" then the normalized path contains 
        /// { ".", "folder1", "folder2" }.
        /// </summary>
        public static string[] GetBrowsePath(Uri addressUri, bool addFragment = true)
        {
            if (addressUri == null) throw new ArgumentNullException(nameof(addressUri));

            // Segments and fragment are taken from the Uri as they stand, without the unescaping
            // done by the instance overload. Empty entries are dropped, so "/F1\F2//" gives {
            // "F1", "F2" }.
            string[] folderPath = (addressUri.LocalPath.Replace('\\', '/')).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return (addFragment && !string.IsNullOrEmpty(addressUri.Fragment))
                       ? folderPath.Concat(new[] { addressUri.Fragment.Substring(1) }).ToArray()
                       : folderPath.ToArray();
        }

        #endregion GetBrowsePath


        #region GetRootNodeId

        /// <summary>
        /// Return the origin Id of the specified NodeId of a virtual node.
        /// </summary>
        public static NodeId GetRootNodeId(ExpandedNodeId nodeId)
        {
            // Returns null for identifiers that are not virtual.
            if (!SplitVirtualNodeId(nodeId, out string rootNodeIdentifier, out _)) return null;
            return NodeId.Parse(rootNodeIdentifier);
        }

        #endregion GetRootNodeId


        #region Equals

        /// <inheritdoc cref="Object.Equals(Object)" />
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (ReferenceEquals(this, obj)) return true;

            // The exact runtime type must match, so a derived instance never equals a base
            // instance.
            return obj.GetType() == GetType() && Equals((DataAddress)obj);
        }

        #endregion Equals


        #region GetBrowsePath

        /// <summary> 
        /// Returns the path of the address in normalized form, i.e. "/","\" is converted to "/",
        /// components are split by "/", with no trailing slash "/" and special characters are unescaped..
        /// For example: if BrowsePath is ".\folder1/folder2\" then the normalized path contains 
        /// { ".", "folder1", "folder2" }.
        /// </summary>
        public string[] GetBrowsePath(bool addFragment = true)
        {
            // Empty entries are dropped, so a root address gives an empty array.
            string[] folderPath = NormalizedLocalPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return (addFragment && HasFragment)
                       ? folderPath.Concat(new[] { Fragment }).ToArray()
                       : folderPath.ToArray();
        }

        #endregion GetBrowsePath


        #region GetHashCode
        
        /// <inheritdoc cref="object.GetHashCode()" />
        public override int GetHashCode() => Comparer.Default.GetHashCode(this);

        #endregion GetHashCode


        #region GetParentVirtualNodeId

        /// <summary>
        ///  Converts the path of this address into a data structure which can be referenced by any 
        ///  data model provider or node manager.
        /// </summary>
        /// <param name="rootNodeId">The root node id of the real data address which contains this address as sub element.
        ///                          Must not be null.</param>
        /// <param name="namespaceIndex">The namespace index for the virtual node id.</param>
        /// <param name="rootAddress"> </param>
        public NodeId GetParentVirtualNodeId(NodeId rootNodeId, ushort namespaceIndex, DataAddress rootAddress)
        {
            // CreateNodeId calls ToString on the root id, so null is rejected first.
            if (rootNodeId == null) throw new ArgumentNullException(nameof(rootNodeId));

            if (!HasFragment)
            {
                // The parent of the root address itself is the real root node's parent, which is
                // not a virtual node.
                if (Equals(rootAddress))
                {
                    throw new InvalidOperationException($"Parent of root node {rootNodeId} is not virtual!");
                }
                if (IsRoot)
                {
                    // A root path has no parent segment, so the virtual id of the root path (empty
                    // after trimming "/") is returned.
                    return CreateNodeId(rootNodeId, Scheme, NormalizedLocalPath, "", namespaceIndex);
                }
                // "/F1/F2" gives "/F1" and "/F1" gives "". Without any '/' the whole path is kept
                // as its own parent.
                int lastPathSeparatorIndex = NormalizedLocalPath.LastIndexOf('/');
                string parentPath = lastPathSeparatorIndex > -1
                                         ? NormalizedLocalPath.Substring(0, lastPathSeparatorIndex)
                                         : NormalizedLocalPath;

                // If the parent path equals the root address path (case-insensitive), the parent
                // is the real root node. With root "/F1", the address "/F1/F2" returns rootNodeId.
                if (!parentPath.Equals(rootAddress.NormalizedLocalPath, StringComparison.OrdinalIgnoreCase))
                {
                    return CreateNodeId(rootNodeId, Scheme, parentPath, "", namespaceIndex);
                }
                // address is a direct search folder for the fragment node in the root node
                return rootNodeId;
            }
            // Address contains a fragment. fragment nodes must not be virtual, because they are already
            // modelled in the address! Every node which is referenced by a fragment node must be virtual.

            // Get the last fragment node name and ignore all child folder nodes.
            // A virtual node is allowed to reference only other virtual nodes, because virtual nodes can only be written
            // via a device provider.
            int fragmentLastPathSeparatorIndex = Fragment.LastIndexOf('.');

            // Only the fragment is shortened and the path stays the same. Fragment "A.B.C" gives
            // parent fragment "A.B". Fragment "A" gives "", so the parent is the path node without
            // a fragment.
            return CreateNodeId(rootNodeId, Scheme,
                                NormalizedLocalPath,
                                fragmentLastPathSeparatorIndex > -1
                                    ? Fragment.Substring(0, fragmentLastPathSeparatorIndex)
                                    : "",
                                namespaceIndex);
        }

        #endregion GetParentVirtualNodeId

        #region IsSubFolder

        /// <summary> 
        /// Tests if this address is a sub folder of the specified address i.e. if RelativeBrowsePath(startPathUri) 
        /// doesn't return an empty string. See <see cref="RelativeBrowsePath(DataAddress,bool)"/>
        /// for more information.
        /// </summary>
        /// <param name="startAddress"> Is the folder where the sub folder search starts. If startAddress is null or empty
        /// then the random search starts at the root; otherwise it starts from the specified address!</param>
        public bool IsSubFolder(DataAddress startAddress) => IsSubFolder(startAddress?.Uri);

        /// <summary> 
        /// Tests if this address is a sub folder of the specified address i.e. if RelativeBrowsePath(startPathUri)
        /// doesn't return an empty string. 
        /// See <see cref="RelativeBrowsePath(System.Uri,bool)"/> for more information.
        /// </summary>
        /// <param name="startPathUri"> Is the folder where the sub folder search starts. If startAddress is null or empty
        /// then the random search starts at the root; otherwise it starts from the specified address! </param>
        public bool IsSubFolder(Uri startPathUri)
        {
            // A null start means the root, which gives an empty prefix.
            string[] startPath = startPathUri != null ? GetBrowsePath(startPathUri, addFragment: false) : Array.Empty<string>();
            string[] folderPath = GetBrowsePath(addFragment: false);

            // Prefix test, segment by segment and case-insensitive, with fragments ignored. An
            // address counts as a sub folder of itself, and every address is a sub folder of a
            // null start.
            return folderPath.Length >= startPath.Length &&
                   !startPath.Where((dir, index) => !folderPath[index].Equals(dir, StringComparison.OrdinalIgnoreCase))
                             .Any();
        }

        #endregion IsSubFolder

        #region RelativeBrowsePath

        /// <summary>
        /// Returns the part of this address which is contained in the specified start address.
        /// </summary>
        /// <param name="startAddress">Is the node where the browse path starts.</param>
        /// <param name="addFragment">Specifies if the fragments of the folder paths has to be added to the result.</param>
        public string[] RelativeBrowsePath(DataAddress startAddress, bool addFragment = true)
            => RelativeBrowsePath(startAddress?.Uri, addFragment);

        /// <summary> 
        /// Returns the part of this address which is contained in the specified start path i.e. 
        /// address: ..\F1\F2\P | start: ..\F1 -> ..\F1\F2; if the specified address doesn't match the specified start path
        /// then the result will be empty array. If start path is empty or null then the path of this address will be returned.
        /// </summary>
        /// <param name="startPathUri"> Is the folder where the browsepath search starts. If startAddress is null or empty
        /// then the random search starts at the root; otherwise it starts from the specified address! </param>
        /// <param name="addFragment"> Specifies if the fragments of the folder paths has to be added to the result.</param>
        public string[] RelativeBrowsePath(Uri startPathUri, bool addFragment = true)
        {
            // A null start path is the root, so the whole path is returned.
            string[] startPath = startPathUri != null
                                     ? GetBrowsePath(startPathUri, addFragment: false)
                                     : Array.Empty<string>();

            string[] folderPath = GetBrowsePath(addFragment: false);

            // A start path longer than this address can never be its prefix. This check also keeps
            // folderPath[index] below in range.
            if (folderPath.Length < startPath.Length)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(string.Format("Invalid folder address {0}! The address doesn't match the start path {1}.", this, startPathUri?.ToString() ?? "<null>"));
                return Array.Empty<string>();
            }

            // Segments are matched as a prefix, case-insensitive and without fragments. A mismatch
            // is logged and yields an empty array.
            if (startPath.Where((dir, index) => !folderPath[index].Equals(dir, StringComparison.OrdinalIgnoreCase)).Any())
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(string.Format("Invalid folder address {0}! The address doesn't match the start path {1}.", this, startPathUri?.ToString() ?? "<null>"));
                return Array.Empty<string>();
            }

            // "/F1/F2/P" with start "/F1" gives { "F2", "P" }. When asked for and present, the
            // fragment is appended. An address equal to the start path without a fragment also
            // yields an empty array, the same as a mismatch.
            IEnumerable<string> addressFrom = folderPath.Skip(startPath.Length);

            return (addFragment && HasFragment)
                       ? addressFrom.Concat(new[] { Fragment }).ToArray()
                       : addressFrom.ToArray();
        }

        #endregion RelativeBrowsePath


        #region ToString

        /// <inheritdoc cref="object.ToString()" />
        public override string ToString()
        {
            // An empty display name falls back to the raw Uri text.
            return string.IsNullOrEmpty(DisplayName) ? $"{Uri}" : DisplayName ?? "";
        }

        #endregion ToString


        #region ToVirtualNodeId

        /// <summary>
        /// Specifies how the expanded internal NodeId is created.
        /// </summary>
        public NodeId ToVirtualNodeId(NodeId rootNodeId, ushort namespaceIndex)
        {
            // CreateNodeId calls ToString on the root id, so null is rejected first.
            if (rootNodeId == null) throw new ArgumentNullException(nameof(rootNodeId));

            return CreateNodeId(rootNodeId, Scheme, NormalizedLocalPath, Fragment, namespaceIndex);
        }

        #endregion ToVirtualNodeId


        #region Equals

        /// <inheritdoc cref="IEquatable{T}"/>
        public bool Equals(DataAddress other) => other != null && Comparer.Default.Equals(this, other);

        #endregion Equals


        #region CreateNodeId

        /// <summary>
        /// Builds the virtual identifier as root id text, "??", scheme, ":" and path, plus "#" and
        /// the fragment when one is given. Root id, path and fragment go through Escape so that ';'
        /// and '#' inside them cannot be read as separators. For example, root text "a;b", scheme
        /// "x", path "/F1" and fragment "V.W" give "a%3Bb??x:/F1#V.W".
        /// </summary>
        private static NodeId CreateNodeId(NodeId rootNodeId,
                                           string scheme, string path, string fragment,
                                           ushort namespaceIndex)
        {
            return new NodeId(EscapeVirtualNodeIdIdentifier(string.IsNullOrEmpty(fragment)
                                               ? $"{Escape(rootNodeId.ToString())}??{scheme}:{Escape(path)}"
                                               : $"{Escape(rootNodeId.ToString())}??{scheme}:{Escape(path)}#{Escape(fragment)}"),
                              namespaceIndex);
        }

        private static string EscapeVirtualNodeIdIdentifier(string identifier) 
            => encodeBase64 ? Convert.ToBase64String(Encoding.UTF8.GetBytes(identifier)) : identifier;

        #endregion CreateNodeId


        #region SplitVirtualNodeId

        private static bool SplitVirtualNodeId(ExpandedNodeId nodeId, out string rootNodeIdentifier, out string addressUri)
        {
            rootNodeIdentifier = string.Empty;
            addressUri = string.Empty;

            if (nodeId == null) throw new ArgumentNullException(nameof(nodeId));

            // Only string identifiers can carry the "??" form; numeric, Guid and opaque ids yield
            // false instead of throwing.
            if (nodeId.IdType != IdType.String) return false;

            string id = UnEscapeVirtualNodeIdIdentifier(nodeId.Identifier.ToString());

            // The first "??" separates the root id from the address URI. Identifiers without it
            // are not virtual and yield false.
            int separatorIndex = id.IndexOf("??", StringComparison.Ordinal);
            if (separatorIndex == -1) return false;

            // The "%3B" and "%23" escaping that CreateNodeId applied to the root id is reversed here,
            // before NodeId.Parse reads it.
            rootNodeIdentifier = id.Substring(0, separatorIndex).Replace("%3B", ";").Replace("%23", "#");
            // The URI part keeps its escaping, because FromVirtualNodeId parses it again with the
            // Uri constructor.
            addressUri = id.Substring(separatorIndex + 2);

            return true;
        }

        private static string UnEscapeVirtualNodeIdIdentifier(string base64)
        {
            if (!encodeBase64) return base64;

            try
            {
                byte[] bytes = Convert.FromBase64String(base64);
                return Encoding.UTF8.GetString(bytes);
            }
            catch (FormatException)
            {
                // Text that is not valid Base64 is returned unchanged, so identifiers built
                // without encoding still split.
                return base64;
            }
        }

        #endregion SplitVirtualNodeId

        #endregion Methods
        

        #region Inner types

        /// <summary> A comparer for data addresses. </summary>
        /// <remarks> This comparer compares the uri's of the addresses. </remarks>
        public class Comparer : IEqualityComparer<DataAddress>
        {
            #region Construction

            /// <summary>
            /// These are still null when the public fields below are initialized, so those
            /// initializers create the instances.
            /// </summary>
            private static readonly IEqualityComparer<DataAddress> DefaultVal;
            private static readonly IEqualityComparer<DataAddress> IgnoreCaseValue;

            private readonly IEqualityComparer<Uri> uriComparer;

            private Comparer(bool ignoreCase) => uriComparer = ignoreCase ? UriEqualityComparer.IgnoreCase : UriEqualityComparer.Default;
    
            #endregion Construction


            #region Properties

            /// <summary> Gets the default comparer. Using <see cref="UriEqualityComparer.Default"/> </summary>
            public static readonly IEqualityComparer<DataAddress> Default = DefaultVal ?? (DefaultVal = new Comparer(false));

            /// <summary> Gets the default comparer. Using <see cref="UriEqualityComparer.IgnoreCase"/>. </summary>
            public static readonly IEqualityComparer<DataAddress> IgnoreCase = IgnoreCaseValue ?? (IgnoreCaseValue = new Comparer(true));

            #endregion Properties


            #region Methods

            /// <inheritdoc cref="IEqualityComparer{T}.Equals(T,T)" />
            public bool Equals(DataAddress x, DataAddress y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null) return false;
                if (y == null) return false;
                // Like Equals(object), addresses of different runtime types are never equal.
                if (x.GetType() != y.GetType()) return false;

                // Equals and GetHashCode use the same uri comparer, so equal addresses always hash
                // alike. DataAddress itself uses the case-sensitive Default for both.
                return uriComparer.Equals(x.Uri, y.Uri);
            }

            /// <inheritdoc cref="IEqualityComparer{T}.GetHashCode(T)" />
            public int GetHashCode(DataAddress obj) => obj == null ? 0 : uriComparer.GetHashCode(obj.Uri);

            #endregion Methods
        }

        #endregion Inner types
    }
}
