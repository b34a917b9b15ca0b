using TorteRen.Framework.DataInfo;

namespace TorteRen.Framework.Binding
{
    /// <summary>
    /// Wraps the data info of one event for binding.
    /// </summary>
    public class EventBinding
    {
        /// <summary>
        /// Creates a binding to one specific event.
        /// </summary>
        /// <param name="eventDataInfo"></param>
        public EventBinding(IEventDataInfo eventDataInfo)
        {
            EventDataInfo = eventDataInfo;
        }

        public IEventDataInfo EventDataInfo { get; }
    }
}
