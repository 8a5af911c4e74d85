/*
 * Collects manual frame pulses, skipping null and duplicates, and fires each once on the next
 * Pulsate.
 */
using System.Collections.Generic;

namespace Evtero
{
	public class PulserPass
	{
		private readonly List<IManualFramePulse> _pulsers = new List<IManualFramePulse>();

		public void Add(IManualFramePulse pulser)
		{
			if (pulser != null && !_pulsers.Contains(pulser))
				_pulsers.Add(pulser);
		}

		public void Remove(IManualFramePulse pulser)
		{
			_pulsers.Remove(pulser);
		}

		public void Pulsate(float elapsedMilliseconds)
		{
			// The list is emptied before firing, so each registration is one-shot: a pulser must
			// be added again, even during this call, to fire next time.
			var pulsers = _pulsers.ToArray();
			_pulsers.Clear();
			for (int i = 0; i < pulsers.Length; i++)
				pulsers[i].Pulsate(elapsedMilliseconds);
		}
	}
}
