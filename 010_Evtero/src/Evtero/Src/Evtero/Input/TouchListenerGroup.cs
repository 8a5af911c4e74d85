/*
 * TouchListenerGroup passes touch events on to a list of listeners. Assigning TouchPanel moves its
 * Down, Move and Up subscriptions to the new panel, and each callback forwards its arguments to
 * every listener in list order. Cancel is passed on only when called directly.
 */
using System.Collections.Generic;

namespace Evtero.Input
{
	public class TouchListenerGroup : ITouchListener
	{
		private TouchPanel panel;

		private List<ITouchListener> touchListeners;

		public TouchPanel TouchPanel
		{
			get
			{
				return panel;
			}
			set
			{
				// Unhooking from the old panel first stops its events from reaching the group
				// after reassignment. It also keeps them from arriving twice when the same panel
				// is set again.
				if (panel != null)
				{
					panel.Down -= Begin;
					panel.Move -= Move;
					panel.Up -= End;
				}
				panel = value;
				if (panel != null)
				{
					panel.Down += Begin;
					panel.Move += Move;
					panel.Up += End;
				}
			}
		}

		public List<ITouchListener> TouchListeners
		{
			get
			{
				return touchListeners;
			}
		}

		public TouchListenerGroup()
		{
			touchListeners = new List<ITouchListener>();
		}

		public virtual void Begin(Touch begin)
		{
			// Count is read on each pass, so listeners added during dispatch are also called.
			for (int i = 0; i < touchListeners.Count; i++)
			{
				touchListeners[i].Begin(begin);
			}
		}

		public virtual void Move(Touch begin, Touch move)
		{
			for (int i = 0; i < touchListeners.Count; i++)
			{
				touchListeners[i].Move(begin, move);
			}
		}

		public virtual void End(Touch begin, Touch up)
		{
			for (int i = 0; i < touchListeners.Count; i++)
			{
				touchListeners[i].End(begin, up);
			}
		}

		public virtual void Cancel()
		{
			for (int i = 0; i < touchListeners.Count; i++)
			{
				touchListeners[i].Cancel();
			}
		}
	}
}
