using Android.Views;
using Evtero.Input;

namespace Evtero.Android.Input
{
	/// <summary>
	/// The screen's touches from the activity's motion events: each pointer going down, moving and going up becomes an
	/// Evtero touch (finger, pointer id, pixel location, event time in ms); the first pointer down is the primary one.
	/// </summary>
	public sealed class AndroidTouchPanel : TouchPanel
	{
		private int _primaryId = -1;

		public void OnTouchEvent(MotionEvent e)
		{
			switch (e.ActionMasked)
			{
			case MotionEventActions.Down:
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
				for (int i = 0; i < e.PointerCount; i++)
					OnUp(CreateTouch(e, i));
				_primaryId = -1;
				break;
			}
		}

		private Touch CreateTouch(MotionEvent e, int index)
		{
			int id = e.GetPointerId(index);
			return new Touch(TouchDeviceType.Finger, id == _primaryId, id, new Point((int)e.GetX(index), (int)e.GetY(index)), e.EventTime);
		}
	}
}
