/*
 * Checks the composed container. The framework factory must build a new node manager of a
 * registered product type on each call, wired to the single server manager, and must refuse a type
 * not registered as a product. Services registered under several interfaces must resolve to one
 * instance.
 */
using System;
using System.IO;
using NormeTra.UaServer;
using SimpleInjector;
using TorteRen.Framework.Components.DiagnosticsCounter;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.Diagnostic;
using Xunit;

namespace TorteRen.Framework.Components.Tests
{
    public class FrameworkFactoryTests
    {
        [Fact]
        public void CreateNodeManager_CreatesARegisteredProductPerCall_AndRefusesUnregisteredTypes()
        {
            string root = TelbeliaTestServer.NewRoot();
            try
            {
                using (Container container = TelbeliaTestServer.Compose(root, new RecordingErrorStateListener(), typeof(TelbeliaManagementNodeManager)))
                {
                    ITelbeliaFrameworkFactory factory = container.GetInstance<ITelbeliaFrameworkFactory>();

                    INodeManager first = factory.CreateNodeManager(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config("http://landalia.com/UA/Management/"));
                    // Compose registers products as transient, so the two calls give two
                    // instances.
                    INodeManager second = factory.CreateNodeManager(typeof(TelbeliaManagementNodeManager), TelbeliaTestServer.Config("urn:test:second"));

                    Assert.NotSame(first, second);
                    Assert.Same(container.GetInstance<NormeTra.UaServer.ServerManager>(), ((BaseNodeManager)first).Server);
                    // ModelNodeManager was not passed to Compose as a product type, so the
                    // container refuses it with ActivationException.
                    Assert.Throws<ActivationException>(() => factory.CreateNodeManager(typeof(ModelNodeManager), TelbeliaTestServer.Config("urn:test:model")));
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ServicesRegisteredForSeveralRoles_AreOneInstance()
        {
            string root = TelbeliaTestServer.NewRoot();
            try
            {
                using (Container container = TelbeliaTestServer.Compose(root, new RecordingErrorStateListener()))
                {
                    // Compose registers DiagnosticsCountersManager both as itself and as
                    // IDiagnosticsCounterRepository, and both singletons must be the same object.
                    Assert.Same(container.GetInstance<DiagnosticsCountersManager>(), container.GetInstance<IDiagnosticsCounterRepository>());
                    // The same holds for the server manager, which is registered as ServerManager
                    // and as IServerShutDownNotifier.
                    Assert.Same(container.GetInstance<NormeTra.UaServer.ServerManager>(), container.GetInstance<TorteRen.Core.IServerShutDownNotifier>());
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
