/*
 * Encoder contract: it turns a data set sample into a DataSetMessage for one writer, then packs
 * one or many such messages into network messages using connection, writer group and transport
 * settings.
 */
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using System.Collections.Generic;

namespace Landalia.OpcUaPublisher.Core.Protocol
{
    /// <summary>
    /// Message encoder interface.
    /// </summary>
    public interface IMessageEncoder
    {
        DataSetMessage EncodeDataSetMessage(DataSetSample sample, ushort writerId, bool hasHeader,
            MessageParameter messageParameter, TransportParameter transportParameter);

        /// <summary>
        /// Returns a sequence, so one input message may yield several network messages.
        /// </summary>
        IEnumerable<NetworkMessage> EncodeNetworkMessage(DataSetMessage message, ConnectionParameter connection,
            WriterGroupParameter networkParameter, TransportParameter transport);

        IEnumerable<NetworkMessage> EncodeNetworkMessage(IEnumerable<DataSetMessage> messages,
            ConnectionParameter connection, WriterGroupParameter networkParameter, TransportParameter transportParameter);
    }
}
