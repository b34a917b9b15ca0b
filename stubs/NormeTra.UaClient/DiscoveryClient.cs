// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the client of the discovery services (GetEndpoints, FindServers, FindServersOnNetwork) over an unsecured channel.
using System;
using NormeTra.UaBase;
using NormeTra.UaSchema;

namespace NormeTra.UaClient
{
    public class DiscoveryClient : ClientBase
    {
        private DiscoveryClient(ITransportChannel channel) : base(channel)
        {
        }

        public static DiscoveryClient Create(ApplicationInstanceBase application, EndpointConfiguration configuration, Uri discoveryUrl, string transportProfileUri, ApplicationThreadPool threadPool)
        {
            EndpointDescription endpoint = new EndpointDescription()
            {
                EndpointUrl = discoveryUrl.ToString(),
                SecurityMode = MessageSecurityMode.None,
                SecurityPolicyUri = SecurityPolicies.None
            };

            if (String.IsNullOrEmpty(transportProfileUri))
            {
                application.ProtocolFactory.SetTransportProfile(application, endpoint);
            }
            else
            {
                endpoint.TransportProfileUri = TransportProfiles.NormalizeUri(transportProfileUri);
            }

            return new DiscoveryClient(CreateChannel(application, endpoint, configuration));
        }

        public IAsyncResult BeginGetEndpoints(RequestHeader requestHeader, string endpointUrl, StringCollection localeIds, StringCollection profileUris, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new GetEndpointsRequest() { RequestHeader = requestHeader, EndpointUrl = endpointUrl, LocaleIds = localeIds, ProfileUris = profileUris }, callback, asyncState);
        }

        public ResponseHeader EndGetEndpoints(IAsyncResult result, out EndpointDescriptionCollection endpoints)
        {
            GetEndpointsResponse response = EndSend<GetEndpointsResponse>(result);
            endpoints = response.Endpoints;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginFindServers(RequestHeader requestHeader, string endpointUrl, StringCollection localeIds, StringCollection serverUris, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new FindServersRequest() { RequestHeader = requestHeader, EndpointUrl = endpointUrl, LocaleIds = localeIds, ServerUris = serverUris }, callback, asyncState);
        }

        public ResponseHeader EndFindServers(IAsyncResult result, out ApplicationDescriptionCollection servers)
        {
            FindServersResponse response = EndSend<FindServersResponse>(result);
            servers = response.Servers;
            return response.ResponseHeader;
        }

        public IAsyncResult BeginFindServersOnNetwork(RequestHeader requestHeader, uint startingRecordId, uint maxRecordsToReturn, StringCollection serverCapabilityFilter, AsyncCallback callback, object asyncState)
        {
            return BeginSend(new FindServersOnNetworkRequest() { RequestHeader = requestHeader, StartingRecordId = startingRecordId, MaxRecordsToReturn = maxRecordsToReturn, ServerCapabilityFilter = serverCapabilityFilter }, callback, asyncState);
        }

        public ResponseHeader EndFindServersOnNetwork(IAsyncResult result, out DateTime lastCounterResetTime, out ServerOnNetworkCollection servers)
        {
            FindServersOnNetworkResponse response = EndSend<FindServersOnNetworkResponse>(result);
            lastCounterResetTime = response.LastCounterResetTime;
            servers = response.Servers;
            return response.ResponseHeader;
        }
    }
}
