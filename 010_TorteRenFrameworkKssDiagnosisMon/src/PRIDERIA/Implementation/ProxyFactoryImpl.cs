using System;
using System.Collections.Generic;
using System.ServiceModel;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;


namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation
{
    /// <summary>
    /// Provides fitting proxy classes regarding implementation.
    /// </summary>
    /// <remarks>
    /// The mapping between proxy class and endpoint Uri is hard coded for PRIDERIA.
    /// Only whole wsdl urls are accepted as endpoints - e.g. "net.tcp://localhost/monitoringService" or "http://localhost/monitoringservice".<br/>
    /// Shortcuts are <b>not</b> allowed.
    /// </remarks>
    public class ProxyFactoryImpl : ProxyFactory
    {
        /// <summary>
        /// Maps service names to interfaces <see cref="Services"/>
        /// </summary>
        protected override IDictionary<Type, string> Services => new Dictionary<Type, string>
        {
            {typeof(IAsyncDeviceInfoService), "DeviceInfo"},
            {typeof(IDeviceInfoService), "DeviceInfo"},
            {typeof(IMonitoringService), "Monitoring"},
        };

        /// <summary>
        /// Creates a <see cref="NetTcpBinding"/> binding
        /// </summary>
        /// <param name="open">MaxTimeout param for openning a connection.</param>
        /// <param name="send">MaxTimeout param for sending.</param>
        /// <param name="receive">MaxTimeout param for receiving.</param>
        protected override NetTcpBinding GetNetTcpBinding(TimeSpan open, TimeSpan send, TimeSpan receive)
        {
            return new NetTcpBinding(SecurityMode.None, true) { OpenTimeout = open, SendTimeout = send, ReceiveTimeout = receive };
        }
    }
}
