/*
 * Turns Android MotionEvents into TouchPanel down, move and up calls, marking the pointer that
 * started the gesture as primary.
 */
using Android.Views;
using Evtero.Input;

namespace Evtero.Android.Input
{
	public sealed class AndroidTouchPanel : TouchPanel
	{
		private int _primaryId = -1;

		public void OnTouchEvent(MotionEvent e)
		{
			switch (e.ActionMasked)
			{
			case MotionEventActions.Down:
				// The first finger of a gesture stays primary until the last finger lifts or the
				// gesture is cancelled.
				_primaryId = e.GetPointerId(0);
				OnDown(CreateTouch(e, 0));
				break;
			case MotionEventActions.PointerDown:
				OnDown(CreateTouch(e, e.ActionIndex));
				break;
			case MotionEventActions.Move:
				for (int i = 0; i < e.PointerCount; i++)
					OnMove(CreateTouch(e, i));
				break;
			case MotionEventActions.PointerUp:
				OnUp(CreateTouch(e, e.ActionIndex));
				break;
			case MotionEventActions.Up:
				OnUp(CreateTouch(e, e.ActionIndex));
				_primaryId = -1;
				break;
			case MotionEventActions.Cancel:
				// Cancel reports every remaining pointer as lifted.
				for (int i = 0; i < e.PointerCount; i++)
					OnUp(CreateTouch(e, i));
				_primaryId = -1;
				break;
			}
		}

		private Touch CreateTouch(MotionEvent e, int index)
		{
			int id = e.GetPointerId(index);
			// Coordinates are truncated to whole pixels.
			return new Touch(TouchDeviceType.Finger, id == _primaryId, id, new Point((int)e.GetX(index), (int)e.GetY(index)), e.EventTime);
		}
	}
}
