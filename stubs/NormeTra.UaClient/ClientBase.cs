// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the base of the service clients (a transport channel of 025 that carries the service messages) and the checks of service responses.
using System;
using System.Collections;
using System.Collections.Generic;
using NormeTra.UaBase;
using NormeTra.UaSchema;

namespace NormeTra.UaClient
{
    public class ClientBase : IDisposable
    {
        protected ClientBase(ITransportChannel channel)
        {
            TransportChannel = channel;
        }

        public ITransportChannel TransportChannel { get; private set; }

        public MessageContext MessageContext
        {
            get { return TransportChannel.MessageContext; }
        }

        public EndpointDescription EndpointDescription
        {
            get { return TransportChannel.EndpointDescription; }
        }

        public EndpointConfiguration EndpointConfiguration
        {
            get { return TransportChannel.EndpointConfiguration; }
        }

        public int DefaultOperationTimeout
        {
            get { return TransportChannel.DefaultOperationTimeout; }
            set { TransportChannel.DefaultOperationTimeout = value; }
        }

        public void Close()
        {
            TransportChannel.Close();
        }

        public void Dispose()
        {
            TransportChannel.Dispose();
        }

        // Builds an UA-TCP channel of 025 for the endpoint; it connects with the first request.
        protected static ITransportChannel CreateChannel(ApplicationInstanceBase application, EndpointDescription endpoint, EndpointConfiguration configuration)
        {
            if (configuration == null)
            {
                configuration = application.DefaultEndpointConfiguration;
            }

            TransportChannelSettings settings = new TransportChannelSettings()
            {
                ProtocolFactory = application.ProtocolFactory,
                ProtocolSettings = application.ProtocolFactory.CreateChannelSettings(application, endpoint),
                SecurityProvider = application.SecurityProvider,
                Description = endpoint,
                Configuration = configuration,
                ClientCertificates = (application.ApplicationCertificate != null) ? new List<ICertificate>() { application.ApplicationCertificate } : null,
                DisableIncludeChains = configuration.DisableIncludeChains,
                CertificateValidator = configuration.CertificateValidator ?? application.CertificateValidator,
                MessageContext = new MessageContext(configuration) { Factory = application.KnownTypeFactory }
            };

            DefaultTransportChannel channel = new DefaultTransportChannel();
            channel.Initialize(new Uri(endpoint.EndpointUrl), settings);
            return channel;
        }

        protected IAsyncResult BeginSend(IServiceRequest request, AsyncCallback callback, object asyncState)
        {
            return TransportChannel.BeginSendRequest(request, callback, asyncState);
        }

        // Returns the response of the expected type; a fault, a bad service result or a failed
        // exchange becomes a StatusException.
        protected T EndSend<T>(IAsyncResult result) where T : class, IServiceResponse
        {
            IServiceResponse response;

            try
            {
                response = TransportChannel.EndSendRequest(result);
            }
            catch (Exception e)
            {
                Exception error = (e is AggregateException && e.InnerException != null) ? e.InnerException : e;

                if (error is StatusException)
                {
                    throw error;
                }

                if (error is OperationCanceledException || error is TimeoutException)
                {
                    throw new StatusException(StatusCodes.BadTimeout, "The request to {0} timed out.", EndpointDescription.EndpointUrl);
                }

                throw new StatusException(error, StatusCodes.BadCommunicationError);
            }

            ServiceFault fault = response as ServiceFault;

            if (fault != null)
            {
                throw new StatusException(fault.ResponseHeader.ServiceResult);
            }

            T typedResponse = response as T;

            if (typedResponse == null)
            {
                throw new StatusException(StatusCodes.BadUnknownResponse, "The server returned {0} where {1} was expected.", (response != null) ? response.GetType().Name : "nothing", typeof(T).Name);
            }

            if (StatusCode.IsBad(typedResponse.ResponseHeader.ServiceResult))
            {
                throw new StatusException(typedResponse.ResponseHeader.ServiceResult);
            }

            return typedResponse;
        }

        // The server returns one result per requested operation.
        public static void ValidateResponse(IList response, IList request)
        {
            int requestCount = (request != null) ? request.Count : 0;

            if ((response == null && requestCount > 0) || (response != null && response.Count != requestCount))
            {
                throw new StatusException(StatusCodes.BadUnknownResponse, "The server returned {0} results for {1} operations.", (response != null) ? response.Count : 0, requestCount);
            }
        }

        // Diagnostics are optional; when the server returns them, there is one per requested operation.
        public static void ValidateDiagnosticInfos(DiagnosticInfoCollection response, IList request)
        {
            int requestCount = (request != null) ? request.Count : 0;

            if (response != null && response.Count > 0 && response.Count != requestCount)
            {
                throw new StatusException(StatusCodes.BadUnknownResponse, "The server returned {0} diagnostics for {1} operations.", response.Count, requestCount);
            }
        }
    }
}
