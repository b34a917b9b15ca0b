/*
 * Lets a source resend its condition events to one monitored item through the given callback.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework
{
    public interface IConditionRefresh
    {
        void ConditionRefresh(RequestContext context, NodeId notifierId, MonitoredItemHandle itemHandle, EventNotificationEventHandler callback);
    }
}
