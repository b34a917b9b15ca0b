/*
 * Client-side callback contract; both operations are one-way, so the service neither waits for the
 * handler nor receives its faults.
 */
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

[ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/LandaliaRoboter.Contracts.Monitoring")]
public interface INotificationCallback
{
	[OperationContract(IsOneWay = true)]
	void DataNotification(DataNotification data);

	[OperationContract(IsOneWay = true)]
	void LogNotification(LogNotification logData);
}
