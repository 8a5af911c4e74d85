/*
 * Recognizes a swipe only when the touch ends, from the start and end positions and times; Begin,
 * Move and Cancel do nothing.
 */
using System;

namespace Evtero.Input
{
	public class SwipeGesture : ITouchListener
	{
		public static int MinDistance = 60;
		public static int MaxDuration = 600;

		public event Action<Touch, SwipeDirection> Swipe;

		public void Begin(Touch begin)
		{
		}

		public void Move(Touch begin, Touch move)
		{
		}

		public void End(Touch begin, Touch up)
		{
			// A swipe that is too slow or too short raises no event.
			if (up.Time - begin.Time > MaxDuration || GestureMath.Distance(begin, up) < MinDistance)
				return;

			if (Swipe != null)
				Swipe(begin, GetDirection(begin, up));
		}

		public void Cancel()
		{
		}

		public static SwipeDirection GetDirection(Touch begin, Touch end)
		{
			int dx = end.Location.X - begin.Location.X;
			int dy = end.Location.Y - begin.Location.Y;
			if (dx == 0 && dy == 0)
				return SwipeDirection.Unknown;
			// The larger axis wins and ties go horizontal, with positive y counting as Down.
			// Example: dx 50 and dy -80 give Up.
			if (Math.Abs(dx) >= Math.Abs(dy))
				return dx > 0 ? SwipeDirection.Right : SwipeDirection.Left;
			return dy > 0 ? SwipeDirection.Down : SwipeDirection.Up;
		}
	}
}
