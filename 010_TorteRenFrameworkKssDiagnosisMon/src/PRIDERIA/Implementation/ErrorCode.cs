/*
 * Internal codes with no data contract: 0 to 2, then a jump to 99 through 101.
 */
namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation;

internal enum ErrorCode
{
	Unknown,
	EndpointNotFound,
	ServiceNotFound,
	GeneralCommunicationError = 99,
	ClientSiteTimeOut = 100,
	ControllerNotReachable = 101
}
