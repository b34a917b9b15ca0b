/*
 * Adapts the program's IClock to ISystemClock, wrapping its UtcNow value in a new DateTimeOffset
 * on each read.
 */
using System;
using Microsoft.Extensions.Internal;
using TorteRen.Core.Time;

namespace TorteRen.Core.Cache
{
	public class SystemClock : ISystemClock
	{
		private readonly IClock clock;
		public SystemClock(IClock clock)
		{
			this.clock = clock;
		}

		public DateTimeOffset UtcNow => new DateTimeOffset(clock.UtcNow);
	}
}
