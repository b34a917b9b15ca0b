/*
 * Turns dataset samples into JSON dataset messages, then wraps those into network messages whose
 * payload is UTF-8 JSON. EncodeDataSetMessage dispatches on the sample's runtime type to one of
 * three Format overloads. Each overload builds a fresh Payload dictionary keyed by field name and
 * wraps every value with the message parameter's field content mask. EncodeNetworkMessage then
 * gives each dataset message its own network message, or packs all of them into one, serializing
 * with the shared static Settings. Dataset messages handed to it are cast to JsonDataSetMessage,
 * so they must come from this encoder's own output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.OpcUaPublisher.MessageEncoder.Json.Converter;
using Newtonsoft.Json;
using NormeTra.UaBase;
using StatusCode = NormeTra.UaBase.StatusCode;

namespace Landalia.OpcUaPublisher.MessageEncoder.Json
{
    public class JsonDataSetMessageEncoder : IMessageEncoder
    {
        public DataSetMessage EncodeDataSetMessage(
            DataSetSample sample,
            ushort writerId,
            bool hasHeader,
            MessageParameter messageParameter,
            TransportParameter transportParameter)
        {
            return FormatJsonDataSetMessage(sample, writerId, hasHeader, messageParameter, transportParameter);
        }

        public IEnumerable<NetworkMessage> EncodeNetworkMessage(
            DataSetMessage message,
            ConnectionParameter connection,
            WriterGroupParameter networkParameter,
            TransportParameter transport)
        {
            // Casting a DataSetMessage of another type throws InvalidCastException. The result
            // always holds exactly one network message.
            return new[] { CreateNetworkMessage((JsonDataSetMessage)message, connection, networkParameter, transport) };
        }

        public IEnumerable<NetworkMessage> EncodeNetworkMessage(
            [NotNull] IEnumerable<DataSetMessage> messages,
            [NotNull]ConnectionParameter connection,
            [NotNull]WriterGroupParameter networkParameter,
            [NotNull]TransportParameter transportParameter)
        {
            if (messages == null)
            {
                throw new ArgumentNullException(nameof(messages));
            }

            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (transportParameter == null)
            {
                throw new ArgumentNullException(nameof(transportParameter));
            }
            
            // In single-message mode the Select is lazy, so casting and serialization happen only
            // as the caller enumerates the result. Otherwise ToArray forces every cast at once,
            // and three inputs yield one network message carrying all three.
            if (networkParameter.IsSingleDataSetMessage)
            {
                return messages.Cast<JsonDataSetMessage>().Select(msg => CreateNetworkMessage(msg, connection, networkParameter, transportParameter));
            }

            var message = CreateNetworkMessage(messages.Cast<JsonDataSetMessage>().ToArray(), connection, networkParameter, transportParameter);
            return new[] { message };
        }

        private static NetworkMessage CreateNetworkMessage(JsonDataSetMessage[] messages, ConnectionParameter connection, WriterGroupParameter networkParameter, TransportParameter transport)
        {

            // A new GUID in "D" form is used as MessageId, so encoding the same messages twice
            // still gives two different ids.
            var jsonMsg = new JsonNetworkMessage(networkParameter.NetworkMessageContentMask, connection.PublisherId)
            {
                MessageId = Guid.NewGuid().ToString("D", CultureInfo.InvariantCulture),
                Messages = messages
            };

            var networkMessage = new NetworkMessage(transport) {ConnectionParameter = connection};
            // Serializing with the shared Settings gives single-line JSON with null members
            // dropped. The text is then stored as UTF-8 bytes.
            var payload = jsonMsg.ToJson(Settings);
            networkMessage.Payload =  Encoding.UTF8.GetBytes(payload);

            return networkMessage;
        }

        private static NetworkMessage CreateNetworkMessage([NotNull] JsonDataSetMessage message, ConnectionParameter connection, WriterGroupParameter networkParameter, TransportParameter transport)
        {
            return CreateNetworkMessage(new[] {message}, connection, networkParameter, transport);
        }

        /// <summary>
        /// Where Json.NET formats a date with DateFormatString, the T and Z are copied literally.
        /// The time is therefore written with milliseconds exactly as stored, without conversion to
        /// UTC. Default values are kept, nulls are omitted, and no type names are emitted.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Include,
            TypeNameHandling = TypeNameHandling.None,
            ContractResolver = ConverterContractResolver.Instance,
            Formatting = Formatting.None
        };

        /// <summary>
        /// Copies every field of the notification sample whose value is not null; null fields are
        /// left out of the payload rather than written as null. Status is not set here.
        /// </summary>
        private static JsonDataSetMessage Format(NotificationDataSetSample notificationDataSetSample, ushort writerId, bool hasDataSetHeader, MessageParameter messageParameter, TransportParameter transportParameter)
        {
            var message = new JsonDataSetMessage(writerId, hasDataSetHeader, messageParameter, transportParameter)
            {
                Payload = new Dictionary<string, JsonDataSetMessageField>()
            };

            foreach (var kvp in notificationDataSetSample.Fields)
            {
                if (kvp.Value == null) continue;
                    message.Payload.Add(kvp.Key, new JsonDataSetMessageField(kvp.Value, messageParameter.FieldContentMask));
            }
            
            return message;
    }

        /// <summary>
        /// Always writes Id, Sequence, Buffer and Compressed. When IsFirstOrLast holds it adds
        /// HashAlgorithm, FileName and FileSize, and when IsLast holds it adds Hash. A sample for
        /// which both checks hold carries all eight fields. Status is not set here.
        /// </summary>
        private static JsonDataSetMessage Format(FileDataSetSample fileDataSetSample, ushort writerId, bool hasDataSetHeader, MessageParameter messageParameter, TransportParameter transportParameter)
        {
            var message = new JsonDataSetMessage(writerId, hasDataSetHeader, messageParameter, transportParameter)
            {
                Payload = new Dictionary<string, JsonDataSetMessageField>()
            };

            message.Payload.Add("Id", new JsonDataSetMessageField(new DataValue(fileDataSetSample.Id), messageParameter.FieldContentMask));
            message.Payload.Add("Sequence", new JsonDataSetMessageField(new DataValue(fileDataSetSample.Sequence), messageParameter.FieldContentMask));
            message.Payload.Add("Buffer", new JsonDataSetMessageField(new DataValue(fileDataSetSample.Buffer), messageParameter.FieldContentMask));
            message.Payload.Add("Compressed", new JsonDataSetMessageField(new DataValue(fileDataSetSample.Compressed), messageParameter.FieldContentMask));

            if (fileDataSetSample.IsFirstOrLast())
            {
                message.Payload.Add("HashAlgorithm", new JsonDataSetMessageField(new DataValue(fileDataSetSample.HashAlgorithm), messageParameter.FieldContentMask));
                message.Payload.Add("FileName", new JsonDataSetMessageField(new DataValue(fileDataSetSample.FileName), messageParameter.FieldContentMask));
                message.Payload.Add("FileSize", new JsonDataSetMessageField(new DataValue(fileDataSetSample.FileSize), messageParameter.FieldContentMask));
            }

            if (fileDataSetSample.IsLast())
            {
                message.Payload.Add("Hash", new JsonDataSetMessageField(new DataValue(fileDataSetSample.Hash), messageParameter.FieldContentMask));
            }

            return message;

        }

        /// <summary>
        /// A key frame writes every variable, while a delta frame writes only the names in Current
        /// that are found in Variables, skipping unknown names. The message status is the worst
        /// status among the written fields. For example, one Uncertain field and one Bad field give
        /// Bad, and an empty delta gives Good with an empty payload.
        /// </summary>
        private static JsonDataSetMessage Format(VariableDataSetSample sample, ushort writerId, bool hasDataSetHeader, MessageParameter messageParameter, TransportParameter transportParameter)
        {
            var message = new JsonDataSetMessage(writerId, hasDataSetHeader, messageParameter, transportParameter)
            {
                Payload = new Dictionary<string, JsonDataSetMessageField>()
            };

            var uncertainOccurred = false;
            var badOccurred = false;
            if (sample.IsKeyFrame)
            {
                foreach (var kvp in sample.Variables)
                {
                    var dataValue = kvp.Value;
                    message.Payload.Add(kvp.Key, new JsonDataSetMessageField(dataValue, messageParameter.FieldContentMask));

                    // The flags use OR, so a single Bad or Uncertain value taints the whole
                    // message, whatever order the fields arrive in.
                    uncertainOccurred |= dataValue.StatusCode.IsUncertain();
                    badOccurred |= dataValue.StatusCode.IsBad();

                }
            }
            else
            {
                foreach (var current in sample.Current)
                {
                    // Dictionary.Add throws ArgumentException if a name appears twice in Current.
                    if (!sample.Variables.TryGetValue(current, out var dataValue)) continue;
                        message.Payload.Add(current, new JsonDataSetMessageField(dataValue, messageParameter.FieldContentMask));

                        uncertainOccurred |= dataValue.StatusCode.IsUncertain();
                        badOccurred |= dataValue.StatusCode.IsBad();
                }

                // Current is left as it is: every writer of the group encodes this same sample,
                // and the next sample brings its own list of changes.
            }

            // Bad is checked before Uncertain, so Bad wins when both occurred.
            if (badOccurred)
            {
                message.Status = StatusCodes.Bad;
            }
            else if (uncertainOccurred)
            {
                message.Status = StatusCodes.Uncertain;
            }
            else
            {
                message.Status = StatusCodes.Good;
            }

            return message;
        }

        /// <summary>
        /// A null sample throws ArgumentNullException. A sample type with no matching case throws
        /// ArgumentException naming the runtime type.
        /// </summary>
        private static JsonDataSetMessage FormatJsonDataSetMessage(
            DataSetSample sample,
            ushort writerId,
            bool hasDataSetHeader,
            MessageParameter messageParameter,
            TransportParameter transportParameter)
        {
            if (sample == null)
            {
                throw new ArgumentNullException(nameof(sample));
            }

            switch (sample)
            {
                case VariableDataSetSample dataSetSample:
                    return Format(dataSetSample, writerId, hasDataSetHeader, messageParameter, transportParameter);
                case NotificationDataSetSample notificationDataSetSample:
                    return Format(notificationDataSetSample, writerId, hasDataSetHeader, messageParameter, transportParameter);
                case FileDataSetSample fileDataSetSample:
                    return Format(fileDataSetSample, writerId, hasDataSetHeader, messageParameter, transportParameter);
                default:
                    throw new ArgumentException("Unknown DataMessage Type " + sample.GetType().FullName, nameof(sample));
            }
        }

    }
}
