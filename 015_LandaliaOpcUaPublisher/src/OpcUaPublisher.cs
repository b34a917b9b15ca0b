/*
 * Runs an OPC UA publisher that keeps a publishing stream open against one server and reopens it
 * after each disconnect. The constructors register the model's encodeable types with the global
 * factory, hook certificate rejection and pick a user identity. With a certificate path, the
 * identity comes from that certificate, and the server's own certificate is first checked through
 * discovery. Publish builds the reconnecting stream, and Stop or Dispose ends it.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reflection;
using TorteRen.Core.Trace;
using Landalia.OpcUaModel;
using Landalia.OpcUaPublisher.Core.Configuration;
using Landalia.OpcUaPublisher.Core.Protocol;
using Landalia.Reactive.Logger;
using NormeTra.UaBase;
using NormeTra.UaClient;

namespace Landalia.OpcUaPublisher
{
    public sealed class OpcUaPublisher : IDisposable
    {
        private readonly ApplicationInstanceBase application;
        private readonly string                  landaliaCertPath;
        private readonly UserIdentity            publisherIdentity;
        private readonly Uri                     serverUri;
        private readonly string                  userCertPath;
        private          IRxLogger               logger;

        /// <summary>
        /// Fallback endpoint on the local loopback address, used when no host name is given or the
        /// given one is not an absolute URI.
        /// </summary>
        private string LocalUrl = $"opc.tcp://127.0.0.1:4841";

        /// <summary>
        /// Stays null until Publish runs, so Dispose before Publish does nothing because of the
        /// null-conditional call.
        /// </summary>
        private IDisposable publisherSubscription;

        public OpcUaPublisher(ApplicationInstanceBase application)
        {
            this.application = application;

            // Every certificate the stack reports as untrusted is routed here and rejected without
            // being stored.
            application.UntrustedCertificate += UntrustedCertificate;

            publisherIdentity = OpcSessionRepository.CreateUserIdentity();

            // Assembly.Load throws if either assembly cannot be resolved, so construction fails
            // before any connection is attempted.
            EncodeableFactory.GlobalFactory.AddEncodeableTypes(Assembly.Load("Landalia.OpcUaModel"));
            EncodeableFactory.GlobalFactory.AddEncodeableTypes(Assembly.Load("TorteRen.Framework.Components"));

            EncodeableFactory.GlobalFactory.AddEncodeableType(typeof(LandaliaFieldMetaData));
            EncodeableFactory.GlobalFactory.AddEncodeableType(typeof(LandaliaDataSetMetaDataType));

            PubSubConfigurationHelper = new PubSubConfigurationHelper();
        }

        public OpcUaPublisher(ApplicationInstanceBase application,
                              string                  hostName,
                              string                  userCertPath,
                              string                  landaliaCertPath)
            : this(application)
        {
            if (!string.IsNullOrEmpty(hostName))
            {
                if (Uri.IsWellFormedUriString(hostName, UriKind.Absolute))
                {
                    this.serverUri = new Uri(hostName);
                }
                else
                {
                    TraceBase<TraceClientModuleInfo>.Warning("opcUrl '{0}' is not valid ", hostName);
                    this.serverUri = new Uri(LocalUrl);
                }
            }
            else
            {
                this.serverUri = new Uri(LocalUrl);
            }

            this.userCertPath = userCertPath;

            this.landaliaCertPath = landaliaCertPath;

            // Chosen here, once the server address and the certificate path are set.
            publisherIdentity
                = string.IsNullOrEmpty(landaliaCertPath)
                    ? OpcSessionRepository.CreateUserIdentity()
                    : CreateCertificateIdentity(serverUri, landaliaCertPath);
        }

        public void Dispose()
        {
            publisherSubscription?.Dispose();
        }

        private PubSubConfigurationHelper PubSubConfigurationHelper { get; }

        public void Publish()
        {
            // The logger is bound here rather than in the constructor, so it is only set once
            // Publish has been called.
            logger = OpcTraceRxLogger<TraceModule.ModuleInfo>.Instance;

            // Connects to the server named by the host argument (LocalUrl when none was given).
            publisherSubscription
                = Observable
                  .Repeat(Observable
                      .Using(() => new OpcSessionRepository(application, publisherIdentity, logger, serverUri?.OriginalString ?? LocalUrl)
                           , repo =>
                             {
                                 // Quelle
                                 return repo.ConnectedEvent
                                            .CreatePublisherStream(TimeSpan.FromMinutes(1),
                                                                   () => PubSubConfigurationHelper.GetDataSetDefinitions(repo.DefaultSession),
                                                                   DefaultScheduler.Instance,
                                                                   new OpcUaPublisherFactory(repo),
                                                                   logger)
                                            .TakeUntil(repo.DisconnectedEvent);
                             })
                  )
                  .Subscribe();
        }

        public void Stop()
        {
            // Disposing the subscription ends the repeat loop and, through Using, the current
            // session repository.
            Dispose();

            LandaliaLogger.Info("OpcUaPublisher has stopped.");
        }

        /// <summary>
        /// Loads the certificate together with its private key, which certificate authentication
        /// needs. It also runs the server trust step before returning, so that work happens inside
        /// the constructor.
        /// </summary>
        private UserIdentity CreateCertificateIdentity(Uri url, string certFilePath, string password = null)
        {
            var cert     = Certificate.LoadPrivateKey(certFilePath, password);
            var identity = new UserIdentity
            {
                Certificate  = cert,
                IdentityType = UserIdentityType.Certificate
            };

            TrustServerCertificate(url);

            return identity;
        }

        private void TrustServerCertificate(Uri url)
        {
            EndpointDescription ep;

            using (var discovery = new Discovery()) {
                // Discovery is disposed right after picking the endpoint; only its server
                // certificate is used below.
                ep = discovery.GetMostSecureEndpoint(url.AbsoluteUri);
            }

            // With no endpoint found, nothing is added to the store and the identity is still
            // returned.
            if (ep == null) return;

            var cert = SecurityUtils.LoadCertificate(ep.ServerCertificate, false);

            // Only a certificate that passes validation is added; an untrusted one is left to the user to trust.
            try
            {
                application.ValidateCertificate(cert);
            }
            catch (StatusException)
            {
                return;
            }

            application.TrustedStore.Add(cert, true, false);
        }

        private void UntrustedCertificate(object sender, UntrustedCertificateEventArgs e)
        {
            LandaliaLogger.Debug("rejected untrusted certificate (from {0}): {1}", e.EndpointUrl, e.ValidationError);
            // Accept and Persist are both false, so the certificate is refused for this connection
            // and the decision is not remembered.
            e.Accept  = false;
            e.Persist = false;
        }
    }
}
