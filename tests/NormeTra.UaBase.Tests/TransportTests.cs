/*
 * Sends a ReadRequest from a DefaultTransportChannel to a UaTcpTransportListener over loopback
 * with security None, and checks encoding in both directions. The listener's MessageReceived
 * handler keeps the decoded request and answers through ProcessingComplete. The client's
 * synchronous SendRequest then returns the decoded response. Both sides share one
 * EndpointDescription and one configuration, so chunk size and message context match.
 */
using System;
using System.Net;
using System.Net.Sockets;
using NormeTra.UaSchema;
using Xunit;

namespace NormeTra.UaBase.Tests
{
    public class TransportTests
    {
        /// <summary>
        /// The transport profile URI for UA TCP with secure conversation and binary encoding, named
        /// in the endpoint description.
        /// </summary>
        private const string UaTcp = "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary";

        [Fact]
        public void ReadRequest_CrossesLoopback_AndDecodesToSameValues()
        {
            int port = GetFreePort();
            Uri url = new Uri("opc.tcp://" + IPAddress.Loopback + ":" + port);
            EndpointConfiguration configuration = new EndpointConfiguration();
            configuration.SetDefaults();
            EndpointDescription endpoint = new EndpointDescription()
            {
                EndpointUrl = url.ToString(),
                SecurityMode = MessageSecurityMode.None,
                SecurityPolicyUri = SecurityProfiles.None,
                TransportProfileUri = UaTcp
            };

            ReadRequest received = null;
            UaTcpTransportListener listener = new UaTcpTransportListener();
            // Runs on the listener side before the answer is sent, so received is set by the time
            // SendRequest returns. The request handle is echoed so the client can pair the
            // response with its request. MaxAge 21.5 doubled gives the 43.0 checked below.
            listener.MessageReceived += (sender, e) =>
            {
                received = (ReadRequest)e.Message.Request;
                ReadResponse answer = new ReadResponse();
                answer.ResponseHeader.RequestHandle = received.RequestHeader.RequestHandle;
                answer.ResponseHeader.ServiceResult = StatusCodes.Good;
                answer.Results.Add(new DataValue(new Variant(received.MaxAge * 2)) { StatusCode = StatusCodes.Good });
                answer.Results.Add(new DataValue(new Variant("text " + received.NodesToRead[0].NodeId)) { StatusCode = StatusCodes.Good });
                e.Message.ProcessingComplete(answer);
            };

            listener.Open(url, new TransportListenerSettings()
            {
                ProtocolFactory = new DefaultProtocolFactory(),
                ProtocolSettings = new TcpProtocolListenerSettings() { NetworkInterface = IPAddress.Loopback, Port = port, MaxMessageChunkSize = configuration.MaxBufferSize },
                SecurityProvider = new DefaultSecurityProvider(),
                Descriptions = new EndpointDescriptionCollection() { endpoint },
                Configuration = configuration,
                MessageContext = new MessageContext(configuration)
            });

            DefaultTransportChannel channel = new DefaultTransportChannel();

            try
            {
                channel.Initialize(url, new TransportChannelSettings()
                {
                    ProtocolFactory = new DefaultProtocolFactory(),
                    ProtocolSettings = new TcpProtocolListenerSettings() { NetworkInterface = IPAddress.None, MaxMessageChunkSize = configuration.MaxBufferSize },
                    SecurityProvider = new DefaultSecurityProvider(),
                    Description = endpoint,
                    Configuration = configuration,
                    MessageContext = new MessageContext(configuration)
                });

                ReadRequest request = new ReadRequest() { MaxAge = 21.5, TimestampsToReturn = TimestampsToReturn.Both };
                request.RequestHeader.RequestHandle = 4711;
                // A UTC timestamp, compared for equality after the round trip.
                request.RequestHeader.Timestamp = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
                request.NodesToRead.Add(new ReadValueId() { NodeId = new NodeId("Robot.Axis1", 2), AttributeId = Attributes.Value });

                ReadResponse response = (ReadResponse)channel.SendRequest(request);

                Assert.Equal(21.5, received.MaxAge);
                Assert.Equal(TimestampsToReturn.Both, received.TimestampsToReturn);
                Assert.Equal(4711u, received.RequestHeader.RequestHandle);
                Assert.Equal(request.RequestHeader.Timestamp, received.RequestHeader.Timestamp);
                Assert.Single(received.NodesToRead);
                Assert.Equal(new NodeId("Robot.Axis1", 2), received.NodesToRead[0].NodeId);
                Assert.Equal(Attributes.Value, received.NodesToRead[0].AttributeId);

                Assert.Equal(4711u, response.ResponseHeader.RequestHandle);
                Assert.Equal(2, response.Results.Count);
                Assert.Equal(43.0, (double)response.Results[0].Value);
                // The second result's string embeds the NodeId's text form, so it must match what
                // the handler built.
                Assert.Equal("text " + new NodeId("Robot.Axis1", 2), (string)response.Results[1].Value);
            }
            finally
            {
                // Closing both in the finally frees the port even when an assert fails.
                channel.Close();
                listener.Close();
            }
        }

        /// <summary>
        /// Binding port 0 lets the OS pick a free loopback port; the probe is then stopped to
        /// release it for the listener.
        /// </summary>
        private static int GetFreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
