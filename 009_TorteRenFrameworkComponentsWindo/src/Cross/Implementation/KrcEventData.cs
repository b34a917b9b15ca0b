using System;
using NormeTra.UaBase;
using TorteRen.Framework.DataInfo.Event;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    /// <summary>A controller message as an event: handle, text, kind, added or revoked, stop and block reaction.</summary>
    public class KrcEventData : EventData
    {
        // The low bits tell whether the message was added or revoked, the others its kind.
        [Flags]
        public enum EventMode
        {
            None = 0,
            Add = 1,
            Revoke = 2,
            Information = 4,
            State = 8,
            Acknowledge = 16,
            Wait = 32,
            Dialog = 64,
            Event = 128,
            FilterEventType = Add | Revoke,
            FilterMessageType = Information | State | Acknowledge | Wait | Dialog | Event
        }

        public KrcEventData(int handle, LocalizedText localizedText, string messageId, string message, DateTime localTime, string source, string[] parameter, EventMode mode)
            : base(messageId, message, localTime, source, parameter)
        {
            Handle = handle;
            LocalizedText = localizedText;
            Mode = mode;
        }

        public int Handle { get; }

        public LocalizedText LocalizedText { get; }

        public EventMode Mode { get; }

        // The severity on the OPC UA scale (1 to 1000), kept in the base event's severity.
        public new NormeTra.UaServer.EventSeverity Severity
        {
            get => (NormeTra.UaServer.EventSeverity)base.Severity;
            set => base.Severity = (EventData.EventSeverity)value;
        }

        public string StopReaction { get; set; }

        public string BlockReaction { get; set; }

        // Information and event messages are gone once shown; the others stay until revoked.
        public override bool IsStateLess()
        {
            return (Mode & (EventMode.Information | EventMode.Event)) != 0;
        }
    }
}
