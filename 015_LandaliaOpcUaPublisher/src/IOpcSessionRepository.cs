/*
 * Declares a disposable store of OPC UA sessions. It holds a default session and string-keyed
 * publish-subscribe sessions, looks up sessions by publisher or user identity, and raises a
 * connection status event.
 */
namespace Landalia.OpcUaPublisher
{
    using System;
    using System.Collections.Generic;
    using NormeTra.UaBase;
    using NormeTra.UaClient;
    using Wrapper;

    public interface IOpcSessionRepository : IDisposable
    {
        event EventHandler<ServerConnectionStatusUpdateEventArgs> ConnectionStatusUpdate;

        /// <summary>
        /// Default session for using discovery server.
        /// </summary>
        IOpcSession DefaultSession { get; }

        IDictionary<string, IOpcSession> PubSubSessions { get; }

        void Clear();

        UserIdentity GetUserIdentity(PublisherIdentity publisherIdentity);

        /// <summary>
        /// GetUserIdentity gives the UserIdentity for a PublisherIdentity, which the second
        /// overload then takes directly.
        /// </summary>
        IOpcSession GetSession(PublisherIdentity identity, Uri discoveryUri, string language);

        IOpcSession GetSession(UserIdentity identity, Uri discoveryUri, string language);
    }
}
