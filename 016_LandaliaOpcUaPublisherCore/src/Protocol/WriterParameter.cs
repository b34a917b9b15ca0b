/*
 * Immutable bundle of the values a writer is built from: the writer group's node id, a numeric
 * writer id, and the message and transport parameters, all fixed at construction.
 */
using Landalia.OpcUaPublisher.Core.Configuration;
using NormeTra.UaBase;

namespace Landalia.OpcUaPublisher.Core.Protocol
{
    public sealed class WriterParameter
    {
        /// <summary>
        /// No argument is checked, so null node ids or parameters are stored as given.
        /// </summary>
        public WriterParameter(
            NodeId                       writerGroup, 
            ushort                                   writerId,
            MessageParameter             msgParam,
            TransportParameter           transportParam)
        {
            WriterGroup             = writerGroup;
            WriterId                = writerId;
            MessageParameter        = msgParam;
            TransportParameter      = transportParam;
        }

        public MessageParameter MessageParameter { get; }

        public TransportParameter TransportParameter { get; }

        public NodeId WriterGroup { get; }

        public ushort WriterId { get; }
    }
}
