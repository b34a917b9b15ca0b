/*
 * Drives the JSON encoder the way the pipeline does: the Encode helper turns one sample into a
 * data set message for each writer id, hands that list to the network encoder, and parses every
 * returned payload back into a JObject so tests can assert on the JSON tree. The static
 * connection, transport, message and group parameters are shared by all tests, so their content
 * masks decide which header and field properties appear. The tests compare key frames with delta
 * frames, check that a change reaches several writers, and check how byte strings are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Landalia.OpcUaPublisher.Core.DataSetMessage;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.OpcUaPublisher.MessageEncoder.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NormeTra.UaBase;
using Xunit;
using KeyValuePair = NormeTra.UaBase.KeyValuePair;

namespace Landalia.OpcUaPublisher.Tests
{
    // The UA-JSON encoder (017) as the publisher's pipeline calls it: one data set message per writer, then one network message per group.
    public class JsonDataSetMessageEncoderTests
    {
        /// <summary>
        /// The publisher id "Robot1" set here is what the first test expects under PublisherId; the
        /// property list is empty.
        /// </summary>
        private static readonly ConnectionParameter Connection = new ConnectionParameter(new NodeId(1u), "Connection1", new Uri("mqtt://127.0.0.1:1883"), "mqtt", "uajson", "Robot1", Array.Empty<KeyValuePair>());
        private static readonly TransportParameter Transport = new TransportParameter("landalia/robot", BrokerTransportQualityOfService.AtLeastOnce);
        /// <summary>
        /// Writer id, sequence number and status are enabled for each data set message, and status
        /// code plus source timestamp for each field, which is why the first test can read
        /// Status.Code and the SourceTimestamp of Speed.
        /// </summary>
        private static readonly MessageParameter Message = new MessageParameter(JsonDataSetMessageContentMask.DataSetWriterId | JsonDataSetMessageContentMask.SequenceNumber | JsonDataSetMessageContentMask.Status, DataSetFieldContentMask.StatusCode | DataSetFieldContentMask.SourceTimestamp, 10);
        /// <summary>
        /// With network header, data set header and publisher id enabled, each payload is expected
        /// as an object with MessageType, PublisherId and MessageId, holding the data set messages
        /// under Messages.
        /// </summary>
        private static readonly WriterGroupParameter Group = new WriterGroupParameter(JsonNetworkMessageContentMask.NetworkMessageHeader | JsonNetworkMessageContentMask.DataSetMessageHeader | JsonNetworkMessageContentMask.PublisherId, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5));

        [Fact]
        public void KeyFrameThenDeltaFrameAfterAChange()
        {
            var encoder = new JsonDataSetMessageEncoder();
            var values = new Dictionary<string, DataValue>
            {
                ["Speed"] = new DataValue(new Variant(1.5), new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc)),
                ["Mode"] = new DataValue(new Variant("Auto"))
            };

            // A key frame with an empty change list still has to write every value in the
            // dictionary, Speed and Mode alike.
            JObject keyFrame = Encode(encoder, new VariableDataSetSample(null, values, new List<string>()) { IsKeyFrame = true }, 1).Single();
            // The dictionary is only changed after the key frame is encoded; the new DataValue has
            // no source timestamp.
            values["Speed"] = new DataValue(new Variant(2.5));
            // The change list names Speed alone, so the delta payload must hold only that field
            // even though the dictionary still contains Mode.
            JObject deltaFrame = Encode(encoder, new VariableDataSetSample(null, values, new List<string> { "Speed" }), 1).Single();

            Assert.Equal("ua-data", (string)keyFrame["MessageType"]);
            Assert.Equal("Robot1", (string)keyFrame["PublisherId"]);
            Assert.True(Guid.TryParse((string)keyFrame["MessageId"], out _));
            JObject message = (JObject)keyFrame["Messages"].Single();
            Assert.Equal("1", (string)message["DataSetWriterId"]);
            Assert.Equal(0, (int)message["Status"]["Code"]);
            Assert.Equal(1.5, (double)message["Payload"]["Speed"]["Value"]);
            // The timestamp reaches this cast as the encoder's own text because parsing uses
            // DateParseHandling.None; the UTC value is expected with three fraction digits and a Z
            // suffix.
            Assert.Equal("2024-01-01T12:00:00.000Z", (string)message["Payload"]["Speed"]["SourceTimestamp"]);
            Assert.Equal("Auto", (string)message["Payload"]["Mode"]["Value"]);
            JObject delta = (JObject)deltaFrame["Messages"].Single()["Payload"];
            // Comparing the property names, not only the value, proves that Mode was left out of
            // the delta.
            Assert.Equal(new[] { "Speed" }, delta.Properties().Select(p => p.Name));
            Assert.Equal(2.5, (double)delta["Speed"]["Value"]);
        }

        [Fact]
        public void DeltaFrameCarriesTheChangeForEveryWriterOfTheGroup()
        {
            var values = new Dictionary<string, DataValue> { ["Speed"] = new DataValue(new Variant(2.5)), ["Mode"] = new DataValue(new Variant("Auto")) };
            // IsKeyFrame is not set, so this sample is a delta frame that lists Speed as changed.
            var sample = new VariableDataSetSample(null, values, new List<string> { "Speed" });

            // The same sample is encoded for writers 1 and 2; the test fails if encoding it for
            // writer 1 leaves the change out for writer 2.
            List<JObject> messages = Encode(new JsonDataSetMessageEncoder(), sample, 1, 2);

            // SelectMany flattens the data set messages across however many network messages come
            // back, so the test holds whether the group is sent as one network message or several.
            Assert.All(messages.SelectMany(m => m["Messages"]), m => Assert.Equal(2.5, (double)m["Payload"]["Speed"]["Value"]));
            // The writer ids must come out in the order they were passed to Encode.
            Assert.Equal(new[] { "1", "2" }, messages.SelectMany(m => m["Messages"]).Select(m => (string)m["DataSetWriterId"]));
        }

        [Fact]
        public void AByteStringIsWrittenAsBase64()
        {
            byte[] bytes = { 0xFF, 0x00, 0xC3, 0x28 };
            var values = new Dictionary<string, DataValue> { ["Signatures"] = new DataValue(new Variant(new[] { new ByteString(bytes) })) };

            JObject message = (JObject)Encode(new JsonDataSetMessageEncoder(), new VariableDataSetSample(null, values, new List<string>()) { IsKeyFrame = true }, 1).Single()["Messages"].Single();

            // The expected text is computed from the same bytes rather than written out; the value
            // is a JSON array because the variant holds an array of ByteString, and index 0 is its
            // only element.
            Assert.Equal(Convert.ToBase64String(bytes), (string)message["Payload"]["Signatures"]["Value"][0]);
        }

        /// <summary>
        /// Every test goes through this path: the same sample and the shared parameters go to
        /// EncodeDataSetMessage once per writer id in the given order, then the whole list goes to
        /// EncodeNetworkMessage.
        /// </summary>
        private static List<JObject> Encode(JsonDataSetMessageEncoder encoder, DataSetSample sample, params ushort[] writerIds)
        {
            var dataSetMessages = writerIds.Select(id => encoder.EncodeDataSetMessage(sample, id, Group.HasDataSetHeader, Message, Transport)).ToList();
            // DateParseHandling.None keeps timestamp strings as written; otherwise Json.NET would
            // turn them into DateTime values and the string casts would no longer return the
            // encoder's exact text.
            return encoder.EncodeNetworkMessage(dataSetMessages, Connection, Group, Transport)
                .Select(network => JsonConvert.DeserializeObject<JObject>(Encoding.UTF8.GetString(network.Payload), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }))
                .ToList();
        }
    }
}
