/*
 * Immutable timing snapshot for one frame: frame number, time since the previous frame and
 * accumulated total. Zero is frame 0 with both spans empty.
 */
using System;

namespace Evtero
{
	public class GameTime
	{
		public static readonly GameTime Zero = new GameTime(TimeSpan.Zero, TimeSpan.Zero);

		public GameTime(TimeSpan elapsedTime, TimeSpan totalTime)
			: this(0, elapsedTime, totalTime)
		{
		}

		public GameTime(long frame, TimeSpan elapsedTime, TimeSpan totalTime)
		{
			Frame = frame;
			ElapsedTime = elapsedTime;
			TotalTime = totalTime;
		}

		public long Frame { get; private set; }

		public TimeSpan ElapsedTime { get; private set; }

		public TimeSpan TotalTime { get; private set; }
	}
}
