/*
 * Synchronous, disposable monitoring API that takes strings and identifier lists and returns plain
 * lists of descriptions and values; IsDisposed exposes its disposal state to callers.
 */
using System;
using System.Collections.Generic;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade;

public interface IMonitoringFacade : IDisposable
{
	bool IsDisposed { get; }

	IList<DataPointDescription> GetDataPoints(string sourcePath);

	IList<DataSourceDescription> GetDataSources(string filter);

	IList<DataValue> ReadData(IList<DataIdentifier> dataIdentifiers);
}
