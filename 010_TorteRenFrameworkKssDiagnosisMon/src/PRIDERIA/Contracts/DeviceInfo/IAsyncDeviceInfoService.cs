/*
 * Begin/End form of the device-information contract. Because of Name = "IDeviceInfoService", it
 * has the same contract name and namespace as the synchronous interface, and it inherits that
 * interface's methods, so one proxy offers both forms. A caller starts an operation with Begin,
 * then passes the returned IAsyncResult to the matching End to get the response or the raised
 * exception.
 */
using System;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;

[ServiceContract(Namespace = "LANDALIARoboter.Contracts", Name = "IDeviceInfoService")]
public interface IAsyncDeviceInfoService : IDeviceInfoService
{
	[OperationContract(AsyncPattern = true)]
	IAsyncResult BeginGetDeviceInfo(AsyncCallback callback, object asyncState);

	[OperationContract(AsyncPattern = true)]
	IAsyncResult BeginGetPackageStates(AsyncCallback callback, object asyncState);

	[OperationContract(AsyncPattern = true)]
	IAsyncResult BeginGetProjects(AsyncCallback callback, object asyncState);

	[OperationContract(AsyncPattern = true)]
	IAsyncResult BeginSetDeviceInfo(RequestSetDeviceInfo request, AsyncCallback callback, object asyncState);

	[OperationContract(AsyncPattern = true)]
	IAsyncResult BeginSetDeviceProperties(RequestSetDeviceProperties request, AsyncCallback callback, object asyncState);

	/// <summary>
	/// End methods carry no OperationContract; WCF pairs each one with its Begin method by name, so
	/// the two must be renamed together.
	/// </summary>
	ResponseGetDeviceInfo EndGetDeviceInfo(IAsyncResult result);

	ResponseGetPackageStates EndGetPackageStates(IAsyncResult result);

	ResponseGetProjects EndGetProjects(IAsyncResult result);

	void EndSetDeviceInfo(IAsyncResult result);

	void EndSetDeviceProperties(IAsyncResult result);
}
