using System;
using System.Runtime.Serialization;
using TorteRen.Core.Time;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.Protocol
{
    /// <summary>
    /// Represents a dataset published via a machine-to-machine exchange.
    /// </summary>
    [DataContract]
    public class DataSetMessage
    {
        /// <summary>
        /// Only members marked DataMember are serialized, so HasHeader and both parameters stay
        /// local. With EmitDefaultValue off, a SequenceNumber of 0 is left out.
        /// </summary>
        public DataSetMessage(ushort writerId, bool hasHeader, MessageParameter messageParameter, TransportParameter transportParameter)
        {
            MessageParameter = messageParameter;
            TransportParameter = transportParameter;
            HasHeader = hasHeader;
            // Stored as a string for the data contract; for example, writer 7 is serialized as
            // "7".
            DataSetWriterId = writerId.ToString();
            // Stamped at construction, not at send time, so any delay before publishing does not
            // show in this value.
            Timestamp = HighResolutionDateTime.Default.UtcNow;
        }

        /// <summary>
        /// Gets or sets the identifier for the DataSetWriter. 
        /// The identifier is unique within a WriterGroup.
        /// </summary>
        /// <value>
        /// The identifier for the DataSetWriter.
        /// </value>
        [DataMember(Name = nameof(DataSetWriterId), EmitDefaultValue = false, Order = 1)]
        public string DataSetWriterId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has header.
        /// </summary>
        /// <value> <c>true</c> if this instance has header; otherwise, <c>false</c>.</value>
        public bool HasHeader { get; }

        /// <summary>
        /// Gets the requirements regarding the content of the NetworkMessage.
        /// </summary>
        /// <value>The message parameter.</value>
        /// <seealso cref="MessageParameter"></seealso>
        public MessageParameter MessageParameter { get; }

        /// <summary>
        /// Gets or sets the MetaDataVersion to reference the correct MetaData.
        /// </summary>
        /// <value>The metaData version.</value>
        [DataMember(Name = nameof(MetaDataVersion), EmitDefaultValue = false, Order = 3)]
        public ConfigurationVersionDataType MetaDataVersion { get; set; }

        /// <summary>
        /// Gets or sets the sequence number to detect gaps in the reception of DataSetMessages.
        /// </summary>
        /// <value>The sequence number.</value>
        [DataMember(Name = nameof(SequenceNumber), EmitDefaultValue = false, Order = 2)]
        public uint SequenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the DataSetMessage status.
        /// </summary>
        /// <value>The status.</value>
        [DataMember(Name = nameof(Status), EmitDefaultValue = false, Order = 4)]
        public StatusCode Status { get; set; }

        /// <summary>
        /// Gets or sets the moment the message was created.
        /// </summary>
        /// <value>The timestamp.</value>
        [DataMember(Name = nameof(Timestamp), EmitDefaultValue = false, Order = 4)]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets the transport parameter of the message.
        /// </summary>
        /// <value>The transport parameter.</value>
        /// <seealso cref="TransportParameter"></seealso>
        public TransportParameter TransportParameter { get; }
    }
}
