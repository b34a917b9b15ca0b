/*
 * An exception whose message comes from an attached MessageInfo rather than from the base
 * exception text.
 */
using System;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation
{
    public class OnlineServiceFaultException : Exception
    {
        public OnlineServiceFaultException()
        {
        }

        public OnlineServiceFaultException(Contracts.MessageInfo error)
        {
            this.Error = error;
        }

        public OnlineServiceFaultException(Contracts.MessageInfo error, Exception inner)
            : base("", inner)
        {
            this.Error = error;
        }

        public Contracts.MessageInfo Error{ get; set; }

        /// <summary>
        /// Null when no Error is set; the empty base message passed by the constructor is never
        /// used.
        /// </summary>
        public override string Message => Error?.Message;

        public Contracts.DeviceInfo.FullDeviceInfo TargetDevice{ get; set; }
    }
}
