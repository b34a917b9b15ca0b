/*
 * Single-member enum with no data contract; WorkVisual is 0, so it is also the default.
 */
namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo;

public enum DependencyApplication
{
	WorkVisual
}
