/*
 * Synchronous device-information contract: three reads return response objects, and two setters
 * take request objects and return nothing. Each operation declares MessageInfo as its fault type,
 * so a service-side fault reaches a WCF client as FaultException<MessageInfo>.
 */
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;

[ServiceContract(Namespace = "LANDALIARoboter.Contracts")]
public interface IDeviceInfoService
{
	[OperationContract]
	[FaultContract(typeof(MessageInfo))]
	ResponseGetDeviceInfo GetDeviceInfo();

	[OperationContract]
	[FaultContract(typeof(MessageInfo))]
	ResponseGetPackageStates GetPackageStates();

	[OperationContract]
	[FaultContract(typeof(MessageInfo))]
	ResponseGetProjects GetProjects();

	[OperationContract]
	[FaultContract(typeof(MessageInfo))]
	void SetDeviceInfo(RequestSetDeviceInfo request);

	[OperationContract]
	[FaultContract(typeof(MessageInfo))]
	void SetDeviceProperties(RequestSetDeviceProperties request);
}
