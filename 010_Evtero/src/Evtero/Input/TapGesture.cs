/*
 * Raises Tap with the up touch when the time and distance from down to up are within MaxDuration
 * and MaxDistance, both limits inclusive.
 */
using System;

namespace Evtero.Input
{
	public class TapGesture : ITouchListener
	{
		public static int MaxDuration = 300;
		public static int MaxDistance = 20;

		public event Action<Touch> Tap;

		public void Begin(Touch begin)
		{
		}

		public void Move(Touch begin, Touch move)
		{
		}

		public void End(Touch begin, Touch up)
		{
			if (up.Time - begin.Time <= MaxDuration && GestureMath.Distance(begin, up) <= MaxDistance && Tap != null)
				Tap(up);
		}

		public void Cancel()
		{
		}
	}
}
