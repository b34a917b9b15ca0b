using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Landalia.AccessConfigXml;
using Microsoft.Extensions.Configuration;
using NormeTra.UaBase;
using NormeTra.UaSchema;
using ProConOsPlc;
using SimpleInjector;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.UserRightsManagement;
using TorteRen.Starter.Application;
using TorteRen.Starter.CompositionRoot;
using Xunit;
using SecuritySelection = NormeTra.UaClient.SecuritySelection;
using Session = NormeTra.UaClient.Session;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorteRen.Starter.Tests
{
    /// The server as Program.Start starts it after the licence check: the shipped configuration, Bootstrap.Start and
    /// ApplicationInstanceCore.Start. The working directory is a copy of the shipped data root and node sets, as the
    /// program runs in its output folder; the controller stand-in's drive is the data root's KRC mirror and the PLC
    /// simulator listens on the shipped PLC port.
    internal sealed class StarterServer : IDisposable
    {
        public const string Url = "opc.tcp://localhost:4841";

        private readonly PlcSimulator plc;
        private readonly FileStream portsLock;

        private StarterServer(string directory, PlcSimulator plc, FileStream portsLock)
        {
            Directory = directory;
            this.plc = plc;
            this.portsLock = portsLock;
        }

        public string Directory { get; }

        public Container Container { get; private set; }

        public NormeTra.UaServer.ServerManager Server { get; private set; }

        public string TrustedStore => Path.Combine(Directory, "Data", "ProgramData", "Landalia", "OpcUaService", "pki", "trusted");

        /// A working directory with a fresh copy of the shipped data root; the server is not started yet.
        public static StarterServer Prepare()
        {
            FileStream portsLock = LockPorts();
            string directory = Path.Combine(Path.GetTempPath(), "StarterTest-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppContext.BaseDirectory, "Data"), Path.Combine(directory, "Data"));
            foreach (string nodeSet in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.NodeSet2.xml"))
            {
                File.Copy(nodeSet, Path.Combine(directory, Path.GetFileName(nodeSet)));
            }

            Environment.CurrentDirectory = directory;
            Environment.SetEnvironmentVariable("CROSS3KRC_ROOT", Path.Combine(directory, "Data", "Roboter", "KRC"));
            PlcSimulator plc = new PlcSimulator(int.Parse(Configuration()["proConOS:port"]));
            plc.Start();
            return new StarterServer(directory, plc, portsLock);
        }

        /// The configuration as Program.Start builds it.
        public static IConfigurationRoot Configuration()
        {
            return new ConfigurationBuilder()
                .AddInMemoryCollection(PathMapping.Default)
                .AddJsonFile("appsettings.telbelia.json", false, false)
                .AddJsonFile("appsettings.telbelia.TestEnvironment.json", true, false)
                .Build();
        }

        /// The lines of Program.Start that follow the licence check, with Program's state set as they set it.
        public StarterServer Start()
        {
            Container = Bootstrap.Start(Configuration());
            Server = Container.GetInstance<NormeTra.UaServer.ServerManager>();
            ApplicationInstanceBase serverInstance = Container.GetInstance<ApplicationInstanceBase>();
            MissingApplicationCertificateHandler certificateHandler = Container.GetInstance<MissingApplicationCertificateHandler>();
            serverInstance.AutoCreateCertificate = true;
            serverInstance.MissingApplicationCertificate += certificateHandler.Handle;
            serverInstance.Start(Server, null, Server, false);
            SetProgramState(Container, Server, true);
            return this;
        }

        /// Program's static state (container, server, IsStarted), which Program.Start sets after the licence check.
        public static void SetProgramState(Container container, NormeTra.UaServer.ServerManager server, bool isStarted)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(Program).GetField("container", flags)!.SetValue(null, container);
            typeof(Program).GetField("server", flags)!.SetValue(null, server);
            typeof(Program).GetProperty(nameof(Program.IsStarted), flags)!.SetValue(null, isStarted);
        }

        /// Grants a user group the rights on every node, as a signed access configuration of that group would.
        public void Grant(string group, string permission)
        {
            UserRightsFile rights = new UserRightsFile(new UserRightsConfiguration());
            rights.BrowsePathPermissions.Add(".*", new[] { new Permission { GrantedPermission = permission, Group = group } });
            ((TelbeliaUserRightsConfigurationManager)Container.GetInstance<IUserRightsConfigurationManager>()).UserRightsList[group + ".xml"] = rights;
        }

        /// A self-signed user certificate whose subject carries the OPC UA roles ("OPC:operator&amp;observer").
        public static X509Certificate2 UserCertificate(string name, string roles)
        {
            using RSA key = RSA.Create(2048);
            CertificateRequest request = new CertificateRequest(new X500DistinguishedName($"CN={name}, OID.2.5.4.72=OPC:{roles}"), key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        }

        /// Puts the certificate into the server's trusted store, as an administrator trusts a user.
        public void Trust(X509Certificate2 certificate)
        {
            string certs = Path.Combine(TrustedStore, "certs");
            System.IO.Directory.CreateDirectory(certs);
            File.WriteAllBytes(Path.Combine(certs, certificate.Thumbprint + ".der"), certificate.RawData);
        }

        /// A client session over TCP (security None), anonymous or with the user certificate.
        public Session Connect(X509Certificate2 userCertificate = null)
        {
            ApplicationInstanceBase client = new ApplicationInstanceBase();
            client.SetApplicationSettings(new ConfigurationInMemory
            {
                TrustedCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Directory, "client", "trusted") },
                IssuerCertificateStore = new CertificateStoreIdentifier { StorePath = Path.Combine(Directory, "client", "issuers") },
                ApplicationName = "StarterTestClient",
                ApplicationType = ApplicationType.Client,
                ApplicationUri = "urn:localhost:StarterTestClient"
            });
            client.Start();
            Session session = new Session(client) { UseDnsNameAndPortFromDiscoveryUrl = true };
            if (userCertificate != null)
            {
                session.UserIdentity = new UserIdentity { IdentityType = UserIdentityType.Certificate, Certificate = new Certificate(userCertificate) };
            }

            try
            {
                session.Connect(Url, SecuritySelection.None);
            }
            catch
            {
                session.Dispose();
                throw;
            }

            return session;
        }

        public void Dispose()
        {
            try
            {
                if (Server != null && Server.CurrentState != ServerState.Shutdown)
                {
                    Server.Stop();
                }

                Container?.Dispose();
                SetProgramState(null, null, false);
            }
            finally
            {
                plc.Dispose();
                portsLock.Dispose();
                Environment.CurrentDirectory = AppContext.BaseDirectory;
                try
                {
                    System.IO.Directory.Delete(Directory, true);
                }
                catch (IOException)
                {
                }
            }
        }

        /// The shipped endpoint and PLC port are fixed, so one test process at a time starts the server.
        private static FileStream LockPorts()
        {
            DateTime end = DateTime.UtcNow.AddMinutes(10);
            while (true)
            {
                try
                {
                    return new FileStream(Path.Combine(Path.GetTempPath(), "StarterServer.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException) when (DateTime.UtcNow < end)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        private static void Copy(string source, string target)
        {
            System.IO.Directory.CreateDirectory(target);
            foreach (string file in System.IO.Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }

            foreach (string directory in System.IO.Directory.GetDirectories(source))
            {
                Copy(directory, Path.Combine(target, Path.GetFileName(directory)));
            }
        }
    }
}
