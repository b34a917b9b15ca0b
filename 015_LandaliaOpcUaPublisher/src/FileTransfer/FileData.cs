using System;
using System.Linq;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using Landalia.OpcUaPublisher.Core.PublishedDataSet;
using Landalia.OpcUaPublisher.Wrapper;
using NormeTra.UaBase;


namespace Landalia.OpcUaPublisher.FileTransfer
{
    /// <summary>
    /// Class used to collect all necessary data of a file to transmit.
    /// Immutable type which implements value equality.
    /// </summary>
    public class FileData : IEquatable<FileData>
    {
        /// <summary>
        /// Builds an entry from names already known. Description, the method ids, SizeId and
        /// LastWriteTimeId stay null, Size stays 0, and both times stay DateTime.MinValue.
        /// </summary>
        public FileData(
            [NotNull] NodeId fileObjectNodeId,
            [NotNull] QualifiedName browseName,
            [NotNull] LocalizedText displayName,
            [NotNull] PublishedFileDefinition publishedFileDefinition,
            [NotNull] string key)
        {
            // Checked explicitly because its Text is read below, so the null-coalescing throw used
            // for the other arguments cannot be applied to it.
            if (displayName == null)
            {
                throw new ArgumentNullException(nameof(displayName));
            }
            Key = key ?? throw new ArgumentNullException(nameof(key));
            PublishedDataSet = publishedFileDefinition ?? throw new ArgumentNullException(nameof(publishedFileDefinition));
            NodeId = fileObjectNodeId ?? throw new ArgumentNullException(nameof(fileObjectNodeId));
            BrowseName = browseName ?? throw new ArgumentNullException(nameof(browseName));
            // Only the text is kept; the locale of the LocalizedText is dropped.
            DisplayName = displayName.Text;
        }

        /// <summary>
        /// Create external file data that is not extractable from the server.
        /// Is for example used for MethodData which is not on the server.
        /// </summary>
        public FileData(
            [NotNull] string fileName,
            [NotNull] NodeId fileObjectNodeId,
            [NotNull] PublishedFileDefinition publishedFileDefinition,
            [NotNull] string key)
        {
            // The file name serves as both BrowseName and DisplayName. Method and variable ids
            // stay null, Size stays 0, and the times stay DateTime.MinValue.
            BrowseName = fileName ?? throw new ArgumentNullException(nameof(fileName));
            DisplayName = fileName;
            NodeId = fileObjectNodeId ?? throw new ArgumentNullException(nameof(fileObjectNodeId));
            Key = key ?? throw new ArgumentNullException(nameof(key));
            PublishedDataSet = publishedFileDefinition ?? throw new ArgumentNullException(nameof(publishedFileDefinition));
        }

        /// <summary>
        /// Unlike SetLastWriteTime, the time is stored as given, without conversion to UTC.
        /// </summary>
        internal FileData(FileData sourceData, DateTime lastWriteTime)
            : this(sourceData)
        {
            LastWriteTime = lastWriteTime;
        }

        // original file data constructor
        private FileData(
            [NotNull] NodeId fileObjectNodeId,
            [NotNull] PublishedFileDefinitionBase publishedFileDefinition,
            [NotNull] string key,
            [NotNull] QualifiedName browseName,
            [NotNull] LocalizedText displayName,
            [NotNull] string description,
            ulong size,
            DateTime creationTime,
            DateTime lastWriteTime,
            [NotNull] NodeId openMethodId,
            [NotNull] NodeId closeMethodId,
            [NotNull] NodeId readMethodId,
            [NotNull] NodeId lastWriteTimeId,
            [NotNull] NodeId sizeId)
        {
            if (fileObjectNodeId == null)
            {
                throw new ArgumentNullException(nameof(fileObjectNodeId));
            }

            if (publishedFileDefinition == null)
            {
                throw new ArgumentNullException(nameof(publishedFileDefinition));
            }

            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (browseName == null)
            {
                throw new ArgumentNullException(nameof(browseName));
            }

            if (displayName == null)
            {
                throw new ArgumentNullException(nameof(displayName));
            }

            if (closeMethodId == null)
            {
                throw new ArgumentNullException(nameof(closeMethodId));
            }

            if (displayName == null)
            {
                throw new ArgumentNullException(nameof(displayName));
            }

            Key = key ?? throw new ArgumentNullException(nameof(key));
            PublishedDataSet = publishedFileDefinition ?? throw new ArgumentNullException(nameof(publishedFileDefinition));
            NodeId = fileObjectNodeId ?? throw new ArgumentNullException(nameof(fileObjectNodeId));
            BrowseName = browseName ?? throw new ArgumentNullException(nameof(browseName));
            DisplayName = displayName.Text;
            Description = description ?? throw new ArgumentNullException(nameof(description));
            Size = size;
            CreationTime = creationTime;
            LastWriteTime = lastWriteTime;
            OpenMethodId = openMethodId ?? throw new ArgumentNullException(nameof(openMethodId));
            CloseMethodId = closeMethodId ?? throw new ArgumentNullException(nameof(closeMethodId));
            ReadMethodId = readMethodId ?? throw new ArgumentNullException(nameof(readMethodId));
            LastWriteTimeId = lastWriteTimeId ?? throw new ArgumentNullException(nameof(lastWriteTimeId));
            SizeId = sizeId ?? throw new ArgumentNullException(nameof(sizeId));
        }

        // copy file data constructor
        private FileData(FileData source)
        {
            // Every get-only property must be listed here, or copies made by Update and
            // SetLastWriteTime silently lose it. FirstTransmission is not copied, so a copy starts
            // with its default value.
            NodeId = source.NodeId;
            PublishedDataSet = source.PublishedDataSet;
            BrowseName = source.BrowseName;
            CreationTime = source.CreationTime;
            Description = source.Description;
            DisplayName = source.DisplayName;
            Key = source.Key;
            LastWriteTimeId = source.LastWriteTimeId;
            SizeId = source.SizeId;
            CloseMethodId = source.CloseMethodId;
            OpenMethodId = source.OpenMethodId;
            ReadMethodId = source.ReadMethodId;
            LastWriteTime = source.LastWriteTime;
            Size = source.Size;
        }

        // constructor with different filesize and changetime
        private FileData(FileData source, ulong size, DateTime lastWriteTime)
            : this(source)
        {
            LastWriteTime = lastWriteTime;
            Size = size;
        }

        #region Properties

        /// <summary>
        /// The files BrowseName on the server.
        /// </summary>
        public QualifiedName BrowseName { get; }

        /// <summary>
        /// Method node id of the close method to close the file.
        /// </summary>
        public NodeId CloseMethodId { get; }

        /// <summary>
        /// The creation time on the server.
        /// </summary>
        public DateTime CreationTime { get; }

        /// <summary>
        /// The file description on the server.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// The DisplayName of the file on the server.
        /// </summary>
        public string DisplayName { get; }


        /// <summary>
        /// The key used to identify the file object node. Key is a combination of the DataSetWriterId and the
        /// path to the folder object node of the file that is to be observed.
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// The last file change time on the server.
        /// Always in UTC.
        /// </summary>
        public DateTime LastWriteTime { get; }

        /// <summary>
        /// LastWriteTime variable node id.
        /// </summary>
        public NodeId LastWriteTimeId { get; }

        /// <summary>
        /// NodeId of the folder object node.
        /// </summary>
        public NodeId NodeId { get; }

        /// <summary>
        /// Method node id of the open method to open the file for reading.
        /// </summary>
        public NodeId OpenMethodId { get; }

        /// <summary>
        /// This is the only settable member. It takes no part in Equals or GetHashCode and is not
        /// carried over by the copy constructors.
        /// </summary>
        public DateTimeOffset FirstTransmission { get; set; }

        /// <summary>
        /// PublishedDataSet configuration of the DataSetWriter.
        /// </summary>
        public PublishedFileDefinitionBase PublishedDataSet { get; }

        /// <summary>
        /// Method node id of the read method to read a chunk of the file.
        /// </summary>
        public NodeId ReadMethodId { get; }

        /// <summary>
        /// The size of the file on the server.
        /// </summary>
        public ulong Size { get; }

        /// <summary>
        /// Size variable node id.
        /// </summary>
        public NodeId SizeId { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates file data by reading all nessesary information from the server.
        /// </summary>
        /// <param name="fileObjectNodeId">NodeId of the folder object node of the file that should be read.</param>
        public static FileData CreateFileData([NotNull] NodeId fileObjectNodeId, [NotNull] IOpcSession session, [NotNull] PublishedFileDefinitionBase fileDefinition, [NotNull] string key)
        {
            if (fileObjectNodeId == null)
            {
                throw new ArgumentNullException(nameof(fileObjectNodeId));
            }

            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (fileDefinition == null)
            {
                throw new ArgumentNullException(nameof(fileDefinition));
            }

            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            // Size, Open, Close and Read are looked up without an explicit namespace index, while
            // LastWriteTime and CreationTime use the session's management namespace index. The
            // results are unpacked by position, so this order must match the indices below.
            var nodes = session.TranslateToNodeId(
                fileObjectNodeId,
                new[] { new QualifiedName("Size") },
                new[] { new QualifiedName("LastWriteTime", session.LandaliaManagementNamespaceIndex) },
                new[] { new QualifiedName("CreationTime", session.LandaliaManagementNamespaceIndex) },
                new[] { new QualifiedName("Open") },
                new[] { new QualifiedName("Close") },
                new[] { new QualifiedName("Read") });

            // If any of the six paths cannot be resolved, no FileData is created and null is
            // returned instead of throwing.
            if (nodes.Any(id => id == null))
            {
                return null;
            }

            var sizeId = nodes[0];
            var lastWriteTimeId = nodes[1];
            var creationTimeId = nodes[2];
            var openMethod = nodes[3];
            var closeMethod = nodes[4];
            var readMethod = nodes[5];

            // The order fixes the indices used below: 0 to 2 are attributes of the file object,
            // and 3 to 5 are the values of Size, CreationTime and LastWriteTime. Creation and last
            // write time swap places compared with the nodes array, so dataValues[4] is creation
            // time and dataValues[5] is last write time.
            var tReadValueIds = new[]
            {
                new ReadValueId { NodeId = fileObjectNodeId, AttributeId = Attributes.BrowseName },
                new ReadValueId { NodeId = fileObjectNodeId, AttributeId = Attributes.DisplayName },
                new ReadValueId { NodeId = fileObjectNodeId, AttributeId = Attributes.Description },

                new ReadValueId { NodeId = sizeId, AttributeId = Attributes.Value },
                new ReadValueId { NodeId = creationTimeId, AttributeId = Attributes.Value },
                new ReadValueId { NodeId = lastWriteTimeId, AttributeId = Attributes.Value }
            };
            var dataValues = session.Read(tReadValueIds);

            // A single missing or bad value among the six reads makes the whole call return null,
            // so a FileData is never built from partial server data. Callers must handle null here
            // as well as after the path lookup.
            if (dataValues.Any(value => value == null || value.StatusCode.IsBad()))
            {
                return null;
            }

            // The fallbacks apply when a value is present with a good status but cannot be read as
            // the expected type: size 0, times DateTime.MinValue. A missing description becomes an
            // empty string, so the constructor's null check on description does not throw.
            return new FileData(
                fileObjectNodeId,
                fileDefinition,
                key,
                dataValues[0].GetValue<QualifiedName>(QualifiedName.Null),
                dataValues[1].GetValue(LocalizedText.Null),
                dataValues[2].GetValue(LocalizedText.Null)?.Text ?? "",
                dataValues[3].GetValue((ulong)0),
                dataValues[4].GetValue(DateTime.MinValue),
                dataValues[5].GetValue(DateTime.MinValue),
                openMethod,
                closeMethod,
                readMethod,
                lastWriteTimeId,
                sizeId);
        }

        /// <summary>
        /// Update Size and LastWrite of FileData. If changes were made a new FileData object will be returned. Else the old one.
        /// </summary>
        public static FileData Update([NotNull] FileData fileData, [NotNull] IOpcSession session)
        {
            if (fileData == null)
            {
                throw new ArgumentNullException(nameof(fileData));
            }

            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            var readValueIds = new[]
            {
                new ReadValueId { NodeId = fileData.SizeId, AttributeId = Attributes.Value },
                new ReadValueId { NodeId = fileData.LastWriteTimeId, AttributeId = Attributes.Value }
            };
            var dataValues = session.Read(readValueIds);

            // A new instance is returned whenever both reads succeed, whether or not the values
            // changed. If either read fails, the given instance comes back as it was.
            if (!dataValues.Any(value => value == null || value.StatusCode.IsBad()))
            {
                return new FileData(
                    fileData,
                    dataValues[0].GetValue((ulong)0),
                    dataValues[1].GetValue(DateTime.MinValue));
            }

            return fileData;
        }

        #endregion Methods

        #region Equality members

        /// <inheritdoc />
        public bool Equals(FileData other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only these seven members decide equality. DateTime equality compares ticks and
            // ignores Kind.
            return Equals(BrowseName, other.BrowseName)
                   && DisplayName == other.DisplayName
                   && Key == other.Key
                   && LastWriteTime.Equals(other.LastWriteTime)
                   && Equals(LastWriteTimeId, other.LastWriteTimeId)
                   && Equals(NodeId, other.NodeId)
                   && Equals(PublishedDataSet, other.PublishedDataSet);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact type must match, so an instance of a derived type never equals a plain
            // FileData.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((FileData)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Each step is hash = hash * 397 ^ next, and unchecked lets the multiplication
                // wrap instead of throwing. For example, with hash 1 and next value 2: 1 * 397 =
                // 397, and 397 ^ 2 = 399.
                var hashCode = BrowseName != null ? BrowseName.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (DisplayName != null ? DisplayName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Key != null ? Key.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ LastWriteTime.GetHashCode();
                hashCode = (hashCode * 397) ^ (LastWriteTimeId != null ? LastWriteTimeId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (NodeId != null ? NodeId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (PublishedDataSet != null ? PublishedDataSet.GetHashCode() : 0);
                return hashCode;
            }
        }

        internal FileData SetLastWriteTime(DateTime time)
        {
            // This is logged before the comparison, so it appears even when nothing changes, and
            // it shows the time as passed in, before conversion.
            LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($@"Setting LastWriteTime {time} of {DisplayName}");

            // A time with Kind Unspecified is treated as local by ToUniversalTime. When the UTC
            // time equals the current one, the same instance is returned and no copy is made.
            var utcTime = time.ToUniversalTime();
            return LastWriteTime == utcTime
                ? this
                : new FileData(this, Size, utcTime);
        }

        public override string ToString()
        {
            return
                $@"FileData: {{ DisplayName = {DisplayName}, LastWriteTime = {LastWriteTime} }}";

        }

        #endregion Equality members

        /// <summary>
        /// Update Size and LastWrite of FileData. If changes were made a new FileData object will be returned. Else the old one.
        /// </summary>
        public FileData Update([NotNull] IOpcSession session)
        {
            // Same result as the static Update with this instance as fileData.
            return Update(this, session);
        }
    }
}
