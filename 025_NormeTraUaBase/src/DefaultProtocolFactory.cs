/*
 * Builds transport listener settings and listeners for endpoints, and the only transport profile
 * it accepts is the UA TCP binary profile URI. SetTransportProfile maps an opc.tcp endpoint URL to
 * that profile URI. CreateListenerSettings and CreateChannelSettings turn that profile into
 * TcpProtocolListenerSettings, and CreateListener turns those settings into a TapTcpListener. Any
 * other profile URI or settings type raises NotSupportedException. Dispose releases nothing and
 * only records that it ran.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Provides platform dependent protocol functionality.
    /// </summary>
    public class DefaultProtocolFactory : IProtocolFactory
    {
        #region IDisposable Members
        /// <summary cref="IDisposable.Dispose" />
        protected bool m_disposed = false;

        /// <summary>
        /// An overrideable version of the Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The object holds no resources, so the flag only records disposal for derived classes
            // that override this method and call it.
            if (!m_disposed)
            {
                m_disposed = true;
            }
        }
        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// Creates the listener settings for the transport profile.
        /// </summary>
        public virtual ProtocolListenerSettings CreateListenerSettings(ApplicationInstanceBase application, string transportProfileUri, Uri endpointUrl)
        {
            if (application == null) throw new ArgumentNullException("application");
            if (endpointUrl == null) throw new ArgumentNullException("endpointUrl");

            // The profile is matched by exact, case-sensitive string equality, so a URI with
            // different casing or a trailing slash falls through to the NotSupportedException.
            if (transportProfileUri == "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary")
            {
                // This is only the starting chunk size; application transport settings can replace
                // it further down.
                int bufferSize = application.DefaultEndpointConfiguration.MaxBufferSize;

                TcpProtocolListenerSettings settings = new TcpProtocolListenerSettings()
                {
                    MaxMessageChunkSize = bufferSize,
                    NetworkInterface = IPAddress.IPv6Any,
                    Port = (ushort)((endpointUrl.Port <= 0) ? DefaultPorts.UaTcp : endpointUrl.Port)
                };

                // Only a literal IPv4 or IPv6 host narrows the binding to that interface; a DNS
                // host name keeps the IPv6 wildcard.
                if (endpointUrl.HostNameType == UriHostNameType.IPv4 || endpointUrl.HostNameType == UriHostNameType.IPv6)
                {
                    settings.NetworkInterface = IPAddress.Parse(endpointUrl.Host);
                    TraceBase<TraceStackModuleInfo>.Data("Binding NetworkInterface socket to: {0}", settings.NetworkInterface.ToString());
                }

                // Transport settings, when present, take precedence over the default endpoint
                // buffer size, and their value is cast to int.
                if (application.ApplicationSettings != null && application.ApplicationSettings.TransportSettings != null)
                {
                    settings.MaxMessageChunkSize = (int)application.ApplicationSettings.TransportSettings.MaxBufferSize;
                }
                
                return settings;
            }

            throw new NotSupportedException("Transport Profile is not supported: " + transportProfileUri);
        }

        /// <summary>
        /// Creates the listener settings for the channel.
        /// </summary>
        public virtual ProtocolListenerSettings CreateChannelSettings(ApplicationInstanceBase application, EndpointDescription endpoint)
        {
            if (application == null) throw new ArgumentNullException("application");
            if (endpoint == null) throw new ArgumentNullException("endpoint");

            // Channel settings carry only the chunk size; no port is set and the interface is
            // IPAddress.None, unlike the listener settings above.
            if (endpoint.TransportProfileUri == "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary")
            {
                int bufferSize = application.DefaultEndpointConfiguration.MaxBufferSize;

                TcpProtocolListenerSettings settings = new TcpProtocolListenerSettings()
                {
                    MaxMessageChunkSize = bufferSize,
                    NetworkInterface = IPAddress.None
                };

                return settings;
            }

            throw new NotSupportedException("Transport Profile is not supported: " + endpoint.TransportProfileUri);
        }

        /// <summary>
        /// Determines the transport profile for the endpoint description.
        /// </summary>
        public virtual void SetTransportProfile(ApplicationInstanceBase application, EndpointDescription endpoint)
        {
            // parse the endpoint url.
            Uri url = new Uri(endpoint.EndpointUrl);
            string securityProfileUri = endpoint.SecurityPolicyUri;

            // Uri.Scheme is normalised to lower case, so OPC.TCP URLs also match; any other scheme
            // leaves TransportProfileUri as it was.
            switch (url.Scheme)
            {
                case "opc.tcp":
                {
                    endpoint.TransportProfileUri = "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary";
                    break;
                }
            }
        }

        /// <summary>
        /// Creates a new instance of a listener for the device.
        /// </summary>
        public virtual IProtocolListener CreateListener(ProtocolListenerSettings settings)
        {
            if (settings == null) throw new ArgumentNullException("settings");

            // The as-cast also accepts subclasses of TcpProtocolListenerSettings; any other
            // settings type ends in NotSupportedException.
            TcpProtocolListenerSettings tcpSettings = settings as TcpProtocolListenerSettings;

            if (tcpSettings != null)
            {
                return new TapTcpListener(tcpSettings);
            }

            throw new NotSupportedException("Transport Profile is not supported: " + settings.GetType().Name);
        }
    }
}
