using NormeTra.UaBase;
using TorteRen.Framework.DataSource;

namespace TorteRen.Framework.DataInfo
{
    /// <summary>
    /// Common description of a node exposed by a data source, shared by variable, event, file and
    /// object infos.
    /// </summary>
    public interface IDataInfo
    {
        /// <summary>
        /// Gets the absolute name of this node.
        /// </summary>
        /// <value>The absolute name.</value>
        AbsoluteName AbsoluteName { get; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>The address.</value>
        DataAddress Address { get; }

        /// <summary>
        /// Gets the name of the browse.
        /// </summary>
        string BrowseName { get; }

        /// <summary>
        ///     Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        ///     Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        LocalizedText DisplayName { get; }

        /// <summary>
        /// Gets the original name without path or namespacePrefix of the variable.
        /// </summary>
        string OriginalName { get; }

        /// <summary>
        /// The source profile this node belongs to.
        /// </summary>
        SourceProfile Profile { get; }
    }
}
