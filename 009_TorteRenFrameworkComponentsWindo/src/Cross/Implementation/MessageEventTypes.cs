namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    /// <summary>
    /// Type of event message 
    /// </summary>
    public enum MessageEventTypes
    {
        /// <summary>
        /// EvType_UnknownEvent = 0
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// EvType_AddEvent
        /// </summary>
        Add = 1,

        /// <summary>
        /// EvType_RemovedEvent
        /// </summary>
        Removed = 2,

        /// <summary>
        /// EvType_ConfirmedEvent
        /// </summary>
        Confirmed = 3,

        /// <summary>
        /// EvType_AnsweredEvent
        /// </summary>
        Answered = 4,
    }
}
