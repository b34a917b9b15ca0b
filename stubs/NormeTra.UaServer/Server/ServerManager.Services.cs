// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the services requests arriving over TCP reach (discovery, sessions, view, attribute and method services).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class ServerManager
    {
        /// <summary>
        /// The localeIds argument is never read here, so the endpoints come back exactly as
        /// GetEndpointDescriptions builds them. An OPC UA server instead uses that list to choose
        /// the locale of the human-readable names it returns.
        /// </summary>
        public virtual ResponseHeader GetEndpoints(RequestHeader requestHeader, string endpointUrl, StringCollection localeIds, StringCollection profileUris, out EndpointDescriptionCollection endpoints)
        {
            ValidateRequest(requestHeader);
            endpoints = GetEndpointDescriptions(Uri.IsWellFormedUriString(endpointUrl, UriKind.Absolute) ? new Uri(endpointUrl) : null, null);
            if (profileUris != null && profileUris.Count > 0)
            {
                endpoints = new EndpointDescriptionCollection(endpoints.Where(e => profileUris.Contains(e.TransportProfileUri)));
            }
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader FindServers(RequestHeader requestHeader, string endpointUrl, StringCollection localeIds, StringCollection serverUris, out ApplicationDescriptionCollection servers)
        {
            ValidateRequest(requestHeader);
            servers = new ApplicationDescriptionCollection();
            EndpointDescription endpoint = Application.Endpoints.FirstOrDefault();
            ApplicationDescription description = endpoint?.Server;
            if (description != null && (serverUris == null || serverUris.Count == 0 || serverUris.Contains(description.ApplicationUri)))
            {
                servers.Add(GetApplicationDescription(Uri.IsWellFormedUriString(endpointUrl, UriKind.Absolute) ? new Uri(endpointUrl) : null, description, description.ApplicationName));
            }
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader CreateSession(RequestHeader requestHeader, ApplicationDescription clientDescription, string serverUri, string endpointUrl, string sessionName, byte[] clientNonce, byte[] clientCertificate, double requestedSessionTimeout, uint maxResponseMessageSize,
            out NodeId sessionId, out NodeId authenticationToken, out double revisedSessionTimeout, out byte[] serverNonce, out byte[] serverCertificate, out EndpointDescriptionCollection serverEndpoints, out SignedSoftwareCertificateCollection serverSoftwareCertificates, out SignatureData serverSignature, out uint maxRequestMessageSize)
        {
            ValidateRequest(requestHeader);
            CheckRunning();

            ICertificate certificate = clientCertificate == null || clientCertificate.Length == 0 ? null : SecurityUtils.LoadCertificateChain(clientCertificate)?.FirstOrDefault();
            MessageSecurityMode securityMode = SecureChannelContext.Current?.EndpointDescription?.SecurityMode ?? MessageSecurityMode.None;
            Session session = SessionManager.CreateSession(sessionName, clientDescription, endpointUrl, requestedSessionTimeout, certificate, securityMode);
            session.SecureChannelId = SecureChannelContext.Current?.SecureChannelId;

            sessionId = session.Id;
            authenticationToken = session.AuthenticationToken;
            revisedSessionTimeout = session.SessionDiagnostics.SessionDiagnostics.ActualSessionTimeout;
            serverNonce = CreateNonce();
            session.ServerNonce = serverNonce;
            serverCertificate = Application.ApplicationCertificate?.GetRawData(false);
            serverEndpoints = GetEndpointDescriptions(Uri.IsWellFormedUriString(endpointUrl, UriKind.Absolute) ? new Uri(endpointUrl) : null, null);
            serverSoftwareCertificates = new SignedSoftwareCertificateCollection();
            // The signature is always empty, whatever the security mode, and clientNonce is never
            // read. In OPC UA, on a secured endpoint the server appends the client nonce to the
            // client certificate, signs those bytes with its private key and returns that
            // signature here.
            serverSignature = new SignatureData();
            maxRequestMessageSize = 0;
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader ActivateSession(RequestHeader requestHeader, SignatureData clientSignature, SignedSoftwareCertificateCollection clientSoftwareCertificates, StringCollection localeIds, ExtensionObject userIdentityToken, SignatureData userTokenSignature,
            out byte[] serverNonce, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            ValidateRequest(requestHeader);
            Session session = SessionManager.FindSession(requestHeader.AuthenticationToken);
            if (session == null)
            {
                throw new StatusException(StatusCodes.BadSessionIdInvalid);
            }

            // Neither clientSignature nor userTokenSignature is checked before the session is
            // activated. In OPC UA, on a secured endpoint the server checks that the client signed
            // the server certificate followed by the last server nonce, and fails the request with
            // BadApplicationSignatureInvalid when the check fails.
            UserIdentityToken token = DecodeIdentityToken(userIdentityToken, session);
            StatusCode error = SessionManager.ActivateSession(session, token, localeIds);
            if (StatusCode.IsBad(error))
            {
                throw new StatusException(error);
            }

            serverNonce = CreateNonce();
            session.ServerNonce = serverNonce;
            results = new StatusCodeCollection();
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader CloseSession(RequestHeader requestHeader, bool deleteSubscriptions)
        {
            ValidateRequest(requestHeader);
            Session session = SessionManager.FindSession(requestHeader.AuthenticationToken);
            if (session == null)
            {
                throw new StatusException(StatusCodes.BadSessionIdInvalid);
            }

            SessionManager.CloseSession(session, deleteSubscriptions);
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader Browse(RequestHeader requestHeader, ViewDescription view, uint requestedMaxReferencesPerNode, BrowseDescriptionCollection nodesToBrowse, out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.Browse);
            CheckOperations(nodesToBrowse);
            results = new BrowseResultCollection(nodesToBrowse.Select(n => DispatchBrowse(context, view, requestedMaxReferencesPerNode, n)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader BrowseNext(RequestHeader requestHeader, bool releaseContinuationPoints, ByteStringCollection continuationPoints, out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.BrowseNext);
            CheckOperations(continuationPoints);
            results = new BrowseResultCollection(continuationPoints.Select(c => DispatchBrowseNext(context, releaseContinuationPoints, c)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader TranslateBrowsePathsToNodeIds(RequestHeader requestHeader, BrowsePathCollection browsePaths, out BrowsePathResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.TranslateBrowsePathsToNodeIds);
            CheckOperations(browsePaths);
            results = new BrowsePathResultCollection(browsePaths.Select(p => DispatchTranslate(context, p)));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader Read(RequestHeader requestHeader, double maxAge, TimestampsToReturn timestampsToReturn, ReadValueIdCollection nodesToRead, out DataValueCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.Read);
            CheckOperations(nodesToRead);
            if (maxAge < 0)
            {
                throw new StatusException(ServerStatusCodes.BadMaxAgeInvalid);
            }
            if (timestampsToReturn > TimestampsToReturn.Neither)
            {
                throw new StatusException(ServerStatusCodes.BadTimestampsToReturnInvalid);
            }

            results = new DataValueCollection(DispatchRead(context, maxAge, timestampsToReturn, nodesToRead));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader Write(RequestHeader requestHeader, WriteValueCollection nodesToWrite, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.Write);
            CheckOperations(nodesToWrite);
            results = new StatusCodeCollection(DispatchWrite(context, nodesToWrite));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        public virtual ResponseHeader Call(RequestHeader requestHeader, CallMethodRequestCollection methodsToCall, out CallMethodResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            RequestContext context = CreateRequestContext(requestHeader, RequestType.Call);
            CheckOperations(methodsToCall);
            results = new CallMethodResultCollection(DispatchCall(context, methodsToCall));
            diagnosticInfos = new DiagnosticInfoCollection();
            return CreateResponse(requestHeader, StatusCodes.Good);
        }

        /// The context of a request of an activated session (the session's identity, scopes, locales and the request's deadline).
        protected RequestContext CreateRequestContext(RequestHeader requestHeader, RequestType requestType)
        {
            ValidateRequest(requestHeader);
            CheckRunning();

            Session session = SessionManager?.FindSession(requestHeader.AuthenticationToken);
            if (session == null)
            {
                throw new StatusException(StatusCodes.BadSessionIdInvalid);
            }

            if (!session.Activated)
            {
                throw new StatusException(ServerStatusCodes.BadSessionNotActivated);
            }

            session.Touch();
            RequestContext context = new RequestContext(this, session, requestType) { RequestHeader = requestHeader };
            context.OperationDeadline = Utils.GetTickCount() + (requestHeader.TimeoutHint > 0 ? requestHeader.TimeoutHint : OperationTimeout);
            return context;
        }

        private void CheckRunning()
        {
            if (CurrentState != ServerState.Running)
            {
                throw new StatusException(StatusCodes.BadServerHalted);
            }
        }

        private static void CheckOperations<T>(ICollection<T> operations)
        {
            if (operations == null || operations.Count == 0)
            {
                throw new StatusException(StatusCodes.BadNothingToDo);
            }
        }

        private static byte[] CreateNonce()
        {
            byte[] nonce = new byte[32];
            RandomNumberGenerator.Fill(nonce);
            return nonce;
        }

        private UserIdentityToken DecodeIdentityToken(ExtensionObject userIdentityToken, Session session)
        {
            if (userIdentityToken == null || userIdentityToken.Body == null)
            {
                return null;
            }

            UserIdentityToken token = userIdentityToken.Body as UserIdentityToken;
            if (token == null)
            {
                throw new StatusException(StatusCodes.BadIdentityTokenInvalid);
            }

            if (token is UserNameIdentityToken userName && userName.DecryptedPassword == null && userName.Password != null)
            {
                // The token's policy names the security policy of the secret; without one it is the endpoint's.
                EndpointDescription endpoint = Application.Endpoints.FirstOrDefault(e => e.UserIdentityTokens.Any(p => p.PolicyId == userName.PolicyId));
                string policyUri = endpoint?.UserIdentityTokens.First(p => p.PolicyId == userName.PolicyId).SecurityPolicyUri;
                if (String.IsNullOrEmpty(policyUri)) policyUri = endpoint?.SecurityPolicyUri;
                userName.Decrypt(SecurityProvider, Application.ApplicationCertificate, session.ServerNonce, policyUri);
            }

            return token;
        }
    }
}
