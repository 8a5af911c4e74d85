/*
 * Straight-line distance between two touch locations, used for the tap, long-tap and swipe
 * thresholds.
 */
using System;

namespace Evtero.Input
{
	internal static class GestureMath
	{
		public static float Distance(Touch from, Touch to)
		{
			float dx = to.Location.X - from.Location.X;
			float dy = to.Location.Y - from.Location.Y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}
}
