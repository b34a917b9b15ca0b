/*
 * Event arguments that hand a list of data values to notification handlers, exactly as passed in.
 */
using System;
using System.Collections.Generic;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade
{
    public class DataNotificationEventArgs : EventArgs
    {
        public DataNotificationEventArgs(IList<DataAccess.DataValue> data)
        {
            Data = data;
        }

        public IList<DataAccess.DataValue> Data { get; }
    }
}
