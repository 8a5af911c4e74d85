/*
 * A frame pulse fired by hand: Pulsate passes elapsed milliseconds to the FramePulsate
 * subscribers.
 */
using System;

namespace Evtero
{
	public class ManualFramePulse : IManualFramePulse
	{
		public event Action<float> FramePulsate;

		public virtual void Pulsate(float elapsedMilliseconds)
		{
			// Copying to a local makes the null check and the call use the same delegate, even if
			// a subscriber is removed in between.
			var handler = FramePulsate;
			if (handler != null)
				handler(elapsedMilliseconds);
		}
	}
}
