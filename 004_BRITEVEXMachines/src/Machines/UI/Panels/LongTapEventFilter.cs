/*
 * Turns raw touch events into tap or long-tap callbacks, using IsLongTap so the release after a
 * long touch does not also count as a tap.
 */
using System;
using Evtero.Events;

namespace BRITEVEX.Machines.UI.Panels {
	public class LongTapEventFilter {
		public event Action OnLongTap = () => { };
		public event Action OnTap      = () => { };

		public bool IsLongTap;

		public void TouchEventFilter(AbstractTouchEvent touchEvent, Action upEvent, Action lontTapEvent = null) {
			if (touchEvent is LongTouchEvent) {
				IsLongTap = true;
				lontTapEvent?.Invoke();
				OnLongTap();
			} else if (touchEvent is UpEvent) {
				// The release after a long touch only clears the flag; no tap callbacks fire.
				if (IsLongTap) {
					IsLongTap = false;
				} else {
					upEvent();
					OnTap();
				}
			}
		}

		public void TouchEventFilter(AbstractTouchEvent touchEvent, Action upEvent, Action lontTapEvent, Action longTapUpEvent) {
			// This overload gives that release its own callback instead of silently clearing the
			// flag.
			if (touchEvent is UpEvent && IsLongTap) {
				IsLongTap = false;
				longTapUpEvent?.Invoke();
				return;
			}

			TouchEventFilter(touchEvent, upEvent, lontTapEvent);
		}
	}
}
