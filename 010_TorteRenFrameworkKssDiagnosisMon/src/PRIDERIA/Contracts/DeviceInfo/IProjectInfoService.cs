/*
 * One-operation contract that returns nothing on success; a declared fault arrives as
 * FaultException<MessageInfo>.
 */
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;

[ServiceContract(Namespace = "LANDALIARoboter.Contracts")]
public interface IProjectInfoService
{
	[OperationContract]
	[FaultContract(typeof(MessageInfo))]
	void SetCurrentProject(RequestSetCurrentProject request);
}
