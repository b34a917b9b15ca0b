/*
 * Builds the real monitoring facade with a real proxy factory while no service is listening. It
 * checks that GetDataSources throws OnlineServiceFaultException with the resource key
 * "OnlineServicesFacade_ErrorEndpointNotFound" and with a message built from that resource, which
 * names the controller host and the type of the underlying exception.
 */
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation;
using Xunit;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Tests
{
    /// The real facade of the controller's monitoring service (net.tcp://localhost:49004/Monitoring), which no one serves here.
    public sealed class MonitoringFacadeTests
    {
        [Fact]
        public void WithoutTheMonitoringService_ACallReportsThatTheEndpointIsMissing_WithTheMessageOfTheResources()
        {
            using (var facade = new MonitoringFacade(new ProxyFactoryImpl()))
            {
                var fault = Assert.Throws<OnlineServiceFaultException>(() => facade.GetDataSources(@"krc.diag:\SystemDiagnosisManager\"));

                Assert.Equal("OnlineServicesFacade_ErrorEndpointNotFound", fault.Error.MessageKey);
                Assert.Equal("No endpoint of the online services was found on the controller localhost (EndpointNotFoundException).", fault.Message);
            }
        }
    }
}
