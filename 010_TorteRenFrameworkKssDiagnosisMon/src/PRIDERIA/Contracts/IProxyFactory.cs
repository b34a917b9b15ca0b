/*
 * Creates typed service proxies for an IP address with separate open, send and receive timeouts;
 * the second overload also takes a callback object of type TCallback.
 */
using System;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;

public interface IProxyFactory
{
	TService GetProxy<TService>(string ipAddress, TimeSpan open, TimeSpan send, TimeSpan receive) where TService : class;

	TService GetProxy<TService, TCallback>(string ipAddress, TCallback callback, TimeSpan open, TimeSpan send, TimeSpan receive) where TService : class where TCallback : class;
}
