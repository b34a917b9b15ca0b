/*
 * Duplex monitoring contract: CallbackContract names INotificationCallback, so it needs a binding
 * that supports duplex, and the service can call DataNotification and LogNotification on the
 * client. Data and log subscriptions both return ResponseSubscription.
 */
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[ServiceContract(Namespace = "LANDALIARoboter.Contracts", CallbackContract = typeof(INotificationCallback))]
public interface IMonitoringService
{
	[OperationContract]
	ResponseSubscription DataSubscription(RequestDataSubscription request);

	[OperationContract]
	ResponseGetDataPoints GetDataPoints(RequestGetDataPoints request);

	[OperationContract]
	ResponseGetDataSources GetDataSources(RequestGetDataSources request);

	[OperationContract]
	ResponseGetLogSources GetLogSources(RequestGetLogSources request);

	[OperationContract]
	ResponseSubscription LogSubscription(RequestLogSubscription request);

	[OperationContract]
	ResponseReadData ReadData(RequestReadData request);

	[OperationContract]
	ResponseReadLogMessages ReadLogMessages(RequestReadLogMessages request);

	/// <summary>
	/// IsOneWay = false is the default, so the caller waits for the reply and sees service
	/// exceptions.
	/// </summary>
	[OperationContract(IsOneWay = false)]
	void Unsubscribe(RequestCancellation request);
}
