using System;

namespace TorteRen.Framework.DataSource.Event
{
    public abstract class NotificationInfoEventArgs : EventArgs
    {
        public abstract string BlockReaction { get; }

        public abstract int Handle { get; }

        public abstract NotificationKinds Kind { get; }
        public abstract DateTime LocalTime { get; }
        public abstract string Message { get; }
        public abstract string MessageId { get; }

        public abstract string[] Parameter { get; }

        public abstract NotificationSeverity Severity { get; }
        public abstract string Source { get; }

        public abstract string StopReaction { get; }

        /// <summary>
        /// This method returns <c>true</c> if the notification is statefull, else it returns <c>false</c>.
        /// </summary>
        /// <remarks>You can also use the method <see cref="IsStateLess"/>.</remarks>
        public bool IsStateFull()
        {
            return !IsStateLess();
        }

        /// <summary>
        /// This method returns <c>true</c> if the notification is stateless, else it returns <c>false</c>.
        /// </summary>
        /// <remarks>You can also use the method <see cref="IsStateFull"/>.</remarks>
        public bool IsStateLess()
        {
            // Information or Event kinds are stateless, even when state bits are also set.
            return (Kind & (NotificationKinds.Information | NotificationKinds.Event)) != 0;
        }

        [Flags]
        public enum NotificationKinds
        {
            None = 0,
            Information = 1,
            State = 2,
            Acknowledge = 4,
            Wait = 8,
            Dialog = 0x10,
            Event = 0x20,
            Add = 0x100,
            /// <summary>
            /// FilterEventType covers Add and Revoke, and FilterMessageType covers the lower
            /// message-type bits.
            /// </summary>
            Revoke = 0x800,
            FilterEventType = 0xF00,
            FilterMessageType = 0xFF
        }

        /// <summary>
        /// The enumeration <c>Severity</c> lists the possible severity that can be given to a notification.
        /// </summary>
        public enum NotificationSeverity
        {
            Min = 1,
            Low = 100,
            MediumLow = 300,
            Medium = 500,
            MediumHigh = 700,
            BelowHigh = 800,
            High = 900,
            AboveHigh = 950,
            Max = 1000
        }
    }
}
