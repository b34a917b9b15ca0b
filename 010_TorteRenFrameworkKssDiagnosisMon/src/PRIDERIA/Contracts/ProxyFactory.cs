using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts
{
	/// <summary>
	/// The service proxy factory.
	/// </summary>
	public abstract class ProxyFactory : IProxyFactory
	{
		#region Protected properties

		/// <summary>
		/// Gets a collection of service.  {contract typeof, name}
		/// </summary>
		protected abstract System.Collections.Generic.IDictionary<Type, string> Services { get; }

		#endregion


		#region Protected Methods

		/// <summary>
		/// Gets the end point bindings based on realted timeout to be used for the service proxy.
		/// </summary>
		/// <param name="open">The timeout time to open the connection.</param>
		/// <param name="send">The timeout time to send the response.</param>
		/// <param name="receive">The timeout time to receive the response.</param>
		/// <returns>The end point bindings.</returns>
		protected abstract NetTcpBinding GetNetTcpBinding(TimeSpan open, TimeSpan send, TimeSpan receive);

		#endregion

		#region IProxyFactory Methods
		/// <summary>
		/// Gets the service endpoint deriving from the service contract and through which the client can access.
		/// </summary>
		/// <typeparam name="TService">The type of service contract.</typeparam>
		/// <returns>The service endpoint.</returns>
		public TService GetProxy<TService>(string ipAddress, TimeSpan open, TimeSpan send, TimeSpan receive) where TService : class
		{
			// Unknown contracts give null rather than an exception, so callers must check the
			// result before using the proxy.
			var endpointAddress = GetServiceEndpoint<TService>(ipAddress);
			if (endpointAddress == null)
			{
				return null;
			}

			// A new factory is built on every call and is never cached or closed here, so each
			// proxy owns its own factory and binding.
			var channelFactory = new ChannelFactory<TService>(GetNetTcpBinding(open, send, receive), endpointAddress);
			return channelFactory.CreateChannel();
		}

		/// <summary>
		/// Gets the service endpoint deriving from the service contract and through which the client can access.
		/// </summary>
		/// <typeparam name="TService">The type of service contract.</typeparam>
		/// <typeparam name="TCallback">The type of service callback contract.</typeparam>
		/// <param name="callback">The handler of callback events.</param>
		/// <returns>The service endpoint.</returns>
		public TService GetProxy<TService, TCallback>(string ipAddress, TCallback callback, TimeSpan open, TimeSpan send, TimeSpan receive) where TService : class where TCallback : class
		{
			// A duplex channel cannot dispatch callbacks without a handler, so a missing callback
			// fails at once instead of returning a proxy that never receives notifications.
			if (callback == null)
			{
				throw new ArgumentNullException(nameof(callback));
			}

			var endpointAddress = GetServiceEndpoint<TService>(ipAddress);
			if (endpointAddress == null)
			{
				return null;
			}

			// The callback object is wrapped in the instance context that the duplex factory uses
			// to deliver server-to-client messages.
			var context = new InstanceContext(callback);

			var channelFactory = new DuplexChannelFactory<TService>(context, GetNetTcpBinding(open, send, receive), endpointAddress);
			return channelFactory.CreateChannel();
		}

		private static Uri CreateUrl(string scheme, string host, int port, string endpointName)
		{
			var builder = new UriBuilder(scheme, host, port, endpointName);

			return builder.Uri;
		}

		private EndpointAddress CreateEndpoint(string protocol, string address, string serviceName)
		{
			// The port depends only on the service name, so every service sharing a port must
			// still have its own path.
			var port = GetServicePort(serviceName);

			var endpoint = new EndpointAddress(CreateUrl(protocol, address, port, serviceName));

			return endpoint;
		}

		private EndpointAddress GetServiceEndpoint<TService>(string ipAddress) where TService : class
		{
			// interfaces with the same implementation (example: IDeployment and IArchive) are handled in the client logic.
			var typeOfInterface = typeof(TService);

			// check if the interface is available on this webservice instance
			if (Services.ContainsKey(typeOfInterface) == false)
			{
				// Only contracts registered in Services can be reached; the null travels back to
				// GetProxy unchanged.
				return null;
			}

			// get the servicename by using the type of service interface
			var serviceName = Services[typeOfInterface];

			// Only net.tcp endpoints are built, which matches the NetTcpBinding the derived class
			// supplies.
			var endpoint = CreateEndpoint("net.tcp", ipAddress, serviceName);

			return endpoint;
		}

		private int GetServicePort(string serviceName)
		{
			// Names are matched case-sensitively, and the plain and "Core" variants of a service
			// share one port.
			switch (serviceName)
			{
				// --------------------
				// port = 49010
				case "Deployment":
				case "Archive":
				case "OptionPackage":
				case "FileHandling":
					return 49010;

				// --------------------
				// port = 49001
				case "PackageActivation":
				case "PackageActivationCore":
					return 49001;

				// --------------------
				// port = 49002
				case "DataAccess":
				case "Settings":
				case "RegistryAccess":
				case "DataAccessCore":
				case "SettingsCore":
				case "RegistryAccessCore":
					return 49002;

				// --------------------
				// port = 49003
				case "DeviceInfo":
				case "DeviceInfoCore":
					return 49003;

				// --------------------
				// port = 49004
				case "Monitoring":
				case "RuntimeManager":
				case "UserAccess":
				case "RuntimeMessageWindow":
				case "MonitoringCore":
				case "RuntimeManagerCore":
				case "UserAccessCore":
				case "RuntimeMessageWindowCore":
					return 49004;

				// --------------------
				// port = 49006
				case "Trace":
					return 49006;

				// --------------------
				// port = 49007
				case "TraceFeatures":
					return 49007;

				// --------------------
				default:
					// A name registered in Services but missing from this switch throws here, so
					// both lists must be kept in step.
					throw new InvalidOperationException();
			}
		}

		#endregion
	}
}
