using System;

namespace TorteRen.Framework.DataInfo.Event
{
	/// <summary>
	/// Base for events; construction goes through derived types only.
	/// </summary>
	public class EventData
	{
		/// <summary>
		///     Provides event severities used to determine agent which event to show first if they
		///     are gathered at the same time stamp.
		/// </summary>
		public enum EventSeverity
		{
			/// <summary>
			///     The minimum severity.
			/// </summary>
			Min = 1,

			/// <summary>
			///     The low severity.
			/// </summary>
			Low = 100,

			/// <summary>
			///     The medium low severity.
			/// </summary>
			MediumLow = 300,

			/// <summary>
			///     The medium severity.
			/// </summary>
			Medium = 500,

			/// <summary>
			///     The medium high severity.
			/// </summary>
			MediumHigh = 700,

			/// <summary>
			///     The below high severity.
			/// </summary>
			BelowHigh = 800,

			/// <summary>
			///     The high severity.
			/// </summary>
			High = 900,

			/// <summary>
			///     The above high severity.
			/// </summary>
			AboveHigh = 950,

			/// <summary>
			///     The maximum severity.
			/// </summary>
			Max = 1000
		}

		/// <summary>
		/// The source timestamp is stored as LocalTime, which stays settable afterwards.
		/// </summary>
		protected EventData(string messageId, string message, DateTime sourceTimestamp, string source,
			string[] parameter)
		{
			Message = message;
			MessageId = messageId;
			Parameter = parameter;
			Source = source;
			LocalTime = sourceTimestamp;
		}

		public DateTime LocalTime { get; set; }
		public string Message { get; }
		public string MessageId { get; }
		public string[] Parameter { get; }
		/// <summary>
		/// Severity is not set by the constructor and defaults to zero, which lies below Min.
		/// </summary>
		public EventSeverity Severity { get; set; }
		public string Source { get; }

		/// <summary>
		///     Determines whether this instance is a state full event. If so, it should not be confirmed.
		/// </summary>
		public virtual bool IsStateFull()
		{
			// Always the inverse of IsStateLess, so overriding only IsStateLess is enough.
			return !IsStateLess();
		}

		/// <summary>
		///     Determines whether this instance is a state less event. If so, you should confirm it.
		/// </summary>
		/// <returns>@true if state less, otherwise @false.</returns>
		public virtual bool IsStateLess()
		{
			// Events are state less unless a derived type overrides this.
			return true;
		}
	}
}
