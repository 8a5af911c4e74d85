/*
 * TouchListenerRef counts the users of one listener. The first Retain adds it to the group's list,
 * and the Release that brings the count back to 0 removes it, so each Retain needs one matching
 * Release.
 */
namespace Evtero.Input
{
	public class TouchListenerRef<T> where T : ITouchListener
	{
		private int reference;

		private T listener;

		private TouchListenerGroup group;

		public T Listener
		{
			get
			{
				return listener;
			}
		}

		public TouchListenerRef(TouchListenerGroup group, T listener)
		{
			this.listener = listener;
			this.group = group;
		}

		public void Retain()
		{
			if (reference == 0)
			{
				group.TouchListeners.Add(listener);
			}
			reference++;
		}

		public void Release()
		{
			// An extra Release takes the count below zero and removes nothing.
			reference--;
			if (reference == 0)
			{
				group.TouchListeners.Remove(listener);
			}
		}
	}
}
