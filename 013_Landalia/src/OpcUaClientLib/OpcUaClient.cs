using Opc.Ua;
using Opc.Ua.Client;
using Opc.Ua.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Landalia.OpcUaClientLib
{
    /// <summary>
    /// All landalia namespace constants.
    /// </summary>
    public class LandaliaNamespaces
	{
        /// <summary>
        /// Gets the devices namespace.
        /// </summary>
        public static string DevicesNamespace { get; } = @"http://opcfoundation.org/UA/DI/";
        /// <summary>
        /// Gets the instance namespace.
        /// </summary>
        public static string InstanceNamespace { get; } = @"http://landalia.com/opcuaserver/robotics";
        /// <summary>
        /// Gets the PLC open namespace.
        /// </summary>
        public static string PlcOpenNamespace { get; } = @"http://PLCopen.org/OpcUa/IEC61131-3/";
        /// <summary>
        /// Gets the robotics namespace.
        /// </summary>
        public static string RoboticsNamespace { get; } = @"http://opcfoundation.org/UA/Robotics/";
        /// <summary>
        /// Gets the type namespace.
        /// </summary>
        public static string TypeNamespace { get; } = @"http://landalia.com/UA/Robotics/";
    }
    /// <summary>
    /// Node Ids that can be used to avoid NamespaceObject read
    /// </summary>
    public static class LandaliaNodeIds
    {
        /// <summary>
        /// Gets or sets the file system node id.
        /// </summary>
        public static NodeId FileSystemNodeId { get; set; }
        /// <summary>
        /// Gets or sets the KRC node id.
        /// </summary>
        public static NodeId KrcNodeId { get; set; }
        /// <summary>
        /// Gets or sets the motion devices node id.
        /// </summary>
        public static NodeId MotionDevicesNodeId { get; set; }
        /// <summary>
        /// Gets or sets the motion device system node id.
        /// </summary>
        public static NodeId MotionDeviceSystemNodeId { get; set; }
        /// <summary>
        /// Gets or sets the notification condition type node id.
        /// </summary>
        public static NodeId NotificationConditionTypeNodeId { get; set; }
        /// <summary>
        /// Gets or sets the notification type node id.
        /// </summary>
        public static NodeId NotificationTypeNodeId { get; set; }
        /// <summary>
        /// Gets or sets the process data node id.
        /// </summary>
        public static NodeId ProcessDataNodeId { get; set; }

        /// <summary>
        /// Initializes the specified session.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        public static bool Initialize(Session session)
        {
            if (!session.Connected)
            {
                return false;
            }

            byte[] continuationPoint;
			session.Browse(null, null, ObjectIds.ObjectsFolder, 0u, BrowseDirection.Forward, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.Object | (uint)NodeClass.Variable | (uint)NodeClass.Method, out continuationPoint, out ReferenceDescriptionCollection refs);
			ExpandedNodeId devicesNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("DeviceSet")))?.NodeId;

            if (devicesNodeId == null)
            {
                return false;
            }

			session.Browse(null, null, ExpandedNodeId.ToNodeId(devicesNodeId, session.NamespaceUris), 0u, BrowseDirection.Forward, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.Object | (uint)NodeClass.Variable | (uint)NodeClass.Method, out continuationPoint, out refs);
			ExpandedNodeId moNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("MotionDeviceSystem")))?.NodeId;

            if (moNodeId == null)
            {
                return false;
            }
            MotionDeviceSystemNodeId = ExpandedNodeId.ToNodeId(moNodeId, session.NamespaceUris);

			session.Browse(null, null, MotionDeviceSystemNodeId, 0u, BrowseDirection.Forward, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.Object | (uint)NodeClass.Variable | (uint)NodeClass.Method, out continuationPoint, out refs);
			ExpandedNodeId motionDevicesNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("MotionDevices")))?.NodeId;
			ExpandedNodeId processDataNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("ProcessData")))?.NodeId;
			ExpandedNodeId controllersNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("Controllers")))?.NodeId;

            if (motionDevicesNodeId == null || processDataNodeId == null || controllersNodeId == null)
            {
                return false;
            }

            MotionDevicesNodeId = ExpandedNodeId.ToNodeId(motionDevicesNodeId, session.NamespaceUris);
            ProcessDataNodeId = ExpandedNodeId.ToNodeId(processDataNodeId, session.NamespaceUris);

			session.Browse(null, null, ExpandedNodeId.ToNodeId(controllersNodeId, session.NamespaceUris), 0u, BrowseDirection.Forward, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.Object | (uint)NodeClass.Variable | (uint)NodeClass.Method, out continuationPoint, out refs);
			ExpandedNodeId krcNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("KRC")))?.NodeId;

            if (krcNodeId == null)
            {
                return false;
            }
            KrcNodeId = ExpandedNodeId.ToNodeId(krcNodeId, session.NamespaceUris);

			session.Browse(null, null, KrcNodeId, 0u, BrowseDirection.Forward, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.Object | (uint)NodeClass.Variable | (uint)NodeClass.Method, out continuationPoint, out refs);
			ExpandedNodeId fileSystemNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("FileSystem")))?.NodeId;

            if (fileSystemNodeId == null)
            {
                return false;
            }
            FileSystemNodeId = ExpandedNodeId.ToNodeId(fileSystemNodeId, session.NamespaceUris);

			session.Browse(null, null, Opc.Ua.ObjectTypeIds.BaseEventType, 0u, BrowseDirection.Forward, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.ObjectType, out continuationPoint, out refs);
			ExpandedNodeId notificationTypeNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("NotificationType")))?.NodeId;
            if (notificationTypeNodeId == null)
            {
                return false;
            }
            NotificationTypeNodeId = ExpandedNodeId.ToNodeId(notificationTypeNodeId, session.NamespaceUris);

			session.Browse(null, null, ObjectTypeIds.ConditionType, 0u, BrowseDirection.Forward, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.ObjectType, out continuationPoint, out refs);
			ExpandedNodeId notificationConditionTypeNodeId = (refs.FirstOrDefault(d => d.BrowseName.Name.Equals("NotificationConditionType")))?.NodeId;
			if (notificationConditionTypeNodeId == null)
            {
                return false;
            }
			NotificationConditionTypeNodeId = ExpandedNodeId.ToNodeId(notificationConditionTypeNodeId, session.NamespaceUris);

            return true;
        }
    }
    /// <summary>
    /// All qualified names that are defined in the LandaliaOpcServer data model
    /// </summary>
    public static class LandaliaQualifiedNames
    {
        /// <summary>
        /// Gets the block reaction.
        /// </summary>
        public static QualifiedName BlockReaction { get; private set; }
        /// <summary>
        /// Gets the notification category.
        /// </summary>
        public static QualifiedName NotificationCategory { get; private set; }
        /// <summary>
        /// Gets the notification condition type.
        /// </summary>
        public static QualifiedName NotificationConditionType { get; private set; }
        /// <summary>
        /// Gets the notification identifier.
        /// </summary>
        public static QualifiedName NotificationId { get; private set; }
        /// <summary>
        /// Gets the type of the notification.
        /// </summary>
        public static QualifiedName NotificationType { get; private set; }
        /// <summary>
        /// Gets the parameter.
        /// </summary>
        public static QualifiedName Parameter { get; private set; }
        /// <summary>
        /// Gets the stop reaction.
        /// </summary>
        public static QualifiedName StopReaction { get; private set; }
        /// <summary>
        /// Gets the translation key.
        /// </summary>
        public static QualifiedName TranslationKey { get; private set; }

        /// <summary>
        /// Initializes the specified session.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        public static bool Initialize(Session session)
        {
            if (!session.Connected)
            {
                return false;
            }

            NotificationType = new QualifiedName("NotificationType", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));
            NotificationCategory = new QualifiedName("NotificationCategory", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));
            NotificationId = new QualifiedName("NotificationId", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));
            Parameter = new QualifiedName("Parameter", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));
            TranslationKey = new QualifiedName("TranslationKey", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));
            
            NotificationConditionType = new QualifiedName("NotificationConditionType", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));
            
            BlockReaction = new QualifiedName("BlockReaction", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));
            StopReaction = new QualifiedName("StopReaction", (ushort)session.NamespaceUris.GetIndex(LandaliaNamespaces.TypeNamespace));

            return true;
        }
    }

    /// <summary>
    /// Contains helper methods for OPC UA.
    /// </summary>
    public static class OpcClientUtils
    {
        /// <summary>
        /// Creates the OPC UA application configuration.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        public static ApplicationConfiguration CreateApplicationConfiguration(string applicationName)
        {
            ApplicationConfiguration config = new ApplicationConfiguration()
            {
                ApplicationName = applicationName,
                ApplicationUri = Utils.Format(@"urn:{0}:{1}", Dns.GetHostName(), applicationName),
                ApplicationType = ApplicationType.Client,
                SecurityConfiguration = new SecurityConfiguration()
                {
                    // using x509 store type
                    ApplicationCertificate = new CertificateIdentifier()
                    {
                        StoreType = @"X509Store",
                        StorePath = @"LocalMachine\LANDALIA Roboter GmbH",
                        SubjectName = Utils.Format(@"CN={0}, DC={1}", applicationName, Dns.GetHostName())
                    },
                    TrustedIssuerCertificates = new CertificateTrustList()
                    {
                        StoreType = @"Directory",
                        StorePath = @"%CommonApplicationData%\OPC Foundation\CertificateStores\UA Certificate Authorities"
                    },
                    TrustedPeerCertificates = new CertificateTrustList()
                    {
                        StoreType = @"Directory",
                        StorePath = @"%CommonApplicationData%\OPC Foundation\CertificateStores\UA Applications"
                    },
                    RejectedCertificateStore = new CertificateTrustList()
                    {
                        StoreType = @"Directory",
                        StorePath = @"%CommonApplicationData%\OPC Foundation\CertificateStores\RejectedCertificates"
                    },
                    AutoAcceptUntrustedCertificates = true,
                    AddAppCertToTrustedStore = true,
                    SendCertificateChain = true
                },
                TransportConfigurations = new TransportConfigurationCollection(),
                TransportQuotas = new TransportQuotas { OperationTimeout = 15000 },
                ClientConfiguration = new ClientConfiguration { DefaultSessionTimeout = 60000 },
                TraceConfiguration = new TraceConfiguration()
                {
                    OutputFilePath = @"C:\KRC\SmartHMI\OpcClientLog.log",
                    TraceMasks = 0x02
                }
            };

            // check the application certificate.
            config.Validate(ApplicationType.Client).GetAwaiter().GetResult();
            return config;
        }

        /// <summary>
        /// Creates the connection to OPC UA server.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="sessionName">Name of the session.</param>
        /// <param name="url">The URL.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        public static Session CreateConnectionToOpcUaServer(string userName, string password, string sessionName, string url = "opc.tcp://127.0.0.1:4841", string applicationName = "SmartHMI")
        {
            UserIdentity userIdentity = new UserIdentity(new UserNameIdentityToken()
            {
                DecryptedPassword = password,
                UserName = userName
            });

            return OpcClientUtils.CreateConnectionToOpcUaServer(userIdentity, sessionName, url, applicationName);
        }

        /// <summary>
        /// Creates the connection to OPC UA server.
        /// </summary>
        /// <param name="certificate">The userIdentity.</param>
        /// <param name="sessionName">Name of the session.</param>
        /// <param name="url">The URL.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        public static Session CreateConnectionToOpcUaServer(X509Certificate2 certificate, string sessionName, string url = "opc.tcp://127.0.0.1:4841", string applicationName = "SmartHMI")
        {
            UserIdentity userIdentity = new UserIdentity(certificate);

            return OpcClientUtils.CreateConnectionToOpcUaServer(userIdentity, sessionName, url, applicationName);
        }

        /// <summary>
        /// Creates the connection to OPC UA server.
        /// </summary>
        /// <param name="identity">The userIdentity.</param>
        /// <param name="sessionName">Name of the session.</param>
        /// <param name="url">The URL.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        public static Session CreateConnectionToOpcUaServer(UserIdentity identity, string sessionName, string url, string applicationName = "SmartHMI")
        {
            ApplicationConfiguration config = OpcClientUtils.CreateApplicationConfiguration(applicationName);

            config.CertificateValidator.CertificateValidation += (CertificateValidator s, CertificateValidationEventArgs e) =>
            {
                e.Accept = config.SecurityConfiguration.AutoAcceptUntrustedCertificates && (e.Error.StatusCode == StatusCodes.BadCertificateUntrusted);
            };

            ApplicationInstance application = new ApplicationInstance
            {
                ApplicationName = applicationName,
                ApplicationType = ApplicationType.Client,
                ApplicationConfiguration = config
            };

            application.CheckApplicationInstanceCertificate(false, 2048, 120).GetAwaiter().GetResult();

            EndpointDescription endpointDescription = CoreClientUtils.SelectEndpoint(url, true, 60000);
            EndpointConfiguration endpointConfiguration = EndpointConfiguration.Create(config);
            ConfiguredEndpoint endpoint = new ConfiguredEndpoint(null, endpointDescription, endpointConfiguration);

            Session session = Session.Create(config, endpoint, false, sessionName, 60000, identity, null).GetAwaiter().GetResult();


            if (session.Connected)
            {
                LandaliaNodeIds.Initialize(session);
                LandaliaQualifiedNames.Initialize(session);
            }

            return session;
        }

        /// <summary>
        /// Translates all paths to it's corresponding notes id.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="startId">The starting node id.</param>
        /// <param name="browsePaths">The browse paths.</param>
        /// <returns></returns>
        public static IEnumerable<BrowsePathResult> Translate(Session session, NodeId startId, params IList<QualifiedName>[] browsePaths)
        {
            if (session == null)
                throw new ArgumentNullException(nameof(session));

            if (startId == null)
                throw new ArgumentNullException(nameof(startId));

            if (browsePaths == null)
                throw new ArgumentNullException(nameof(browsePaths));

            if (!session.Connected)
                return new List<BrowsePathResult>();

            if (browsePaths.Length == 0)
                return Array.Empty<BrowsePathResult>();

            // Create browse path collection -- this represents the request of the client.
            // A browse path contains the starting node and a list of QualifiedNames on which
            // the translation will be based on.
            List<BrowsePath> bpc = browsePaths
                .Select(qName => GetBrowsePath(startId, qName)).ToList();

            // make request to the session -- currently synchronous only.
            session.TranslateBrowsePathsToNodeIds(null, new BrowsePathCollection(bpc), out BrowsePathResultCollection result, out _);

            return result;
        }

        /// <summary>
        /// Takes a browse path definition and translates it to the node id of the component at the end of the path.
        /// The path segments are separated by "/" and are matched against the browse names of the referenced nodes, e.g. "Line_1/Computer_1/FlowController_1"
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="startId">The start identifier.</param>
        /// <param name="browsePath">The browse path.</param>
        /// <returns></returns>
        public static NodeId TranslateToNodeId(Session session, NodeId startId, string browsePath)
        {
            string[] result = browsePath.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

            NodeId currentNodeId = startId;
            List<QualifiedName> qNames = new List<QualifiedName>();

            try
            {
                foreach (string browseName in result)
                {
                    session.Browse(null, null, currentNodeId, uint.MaxValue, BrowseDirection.Both, ReferenceTypeIds.HierarchicalReferences, true, (uint)NodeClass.Object | (uint)NodeClass.Variable | (uint)NodeClass.Method, out _, out ReferenceDescriptionCollection refs);
                    List<ReferenceDescription> refsByBrowseName = refs.Where(reference => reference.BrowseName.Name.Equals(browseName)).ToList();

                    // node for given browse name does not exist
                    if (!refsByBrowseName.Any())
                    {
                        return null;
                    }

                    ReferenceDescription matched = refsByBrowseName.First();
                    qNames.Add(matched.BrowseName);

                    currentNodeId = ExpandedNodeId.ToNodeId(matched.NodeId, session.NamespaceUris);
                }
            }
            catch (ServiceResultException)
            {
                return null;
            }

            return TranslateToNodeId(session, startId, qNames).First();
        }

        /// <summary>
        /// Takes one or more browse path definitions and translates them to the corresponding node ids.
        /// </summary>
        /// <param name="session">The client.</param>
        /// <param name="startId">The application instance node id.</param>
        /// <param name="browsePaths">The browse paths.</param>
        public static NodeId[] TranslateToNodeId(Session session, NodeId startId, params IList<QualifiedName>[] browsePaths)
        {
            return Translate(session, startId, browsePaths).Select(result => result.StatusCode != StatusCodes.Good
                ? null
                : result.Targets.FirstOrDefault()).Select(target => ExpandedNodeId.ToNodeId(target?.TargetId, session.NamespaceUris)).ToArray();
        }

        private static BrowsePath GetBrowsePath(NodeId startingNodeId, IEnumerable<QualifiedName> qNames)
        {
            BrowsePath bp = new BrowsePath
            {
                StartingNode = startingNodeId
            };

            foreach (var qName in qNames)
            {
                bp.RelativePath.Elements.Add(new RelativePathElement
                {
                    ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences,
                    IncludeSubtypes = true,
                    IsInverse = false,
                    TargetName = qName
                });
            }

            return bp;
        }

        private static void RestartServer(Session session)
        {
			session.Call(ObjectIds.Server, MethodIds.Server_RequestServerStateChange, new object[]
			{
				ServerState.Running,
				DateTime.MinValue,
				3u,
				new LocalizedText("", "Shutdown :)"),
				true
			});
		}
    }
}
