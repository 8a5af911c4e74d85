using System.Collections.Generic;

namespace Evtero
{
	/// <summary>
	/// The manual pulses to beat at the end of this frame's update: a scene object adds its pulse while it is
	/// updated, so its state machine runs only in frames where the object itself runs.
	/// </summary>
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

		/// <summary>
		/// Beats each pulse added in this frame once, then empties the pass for the next frame.
		/// </summary>
		public void Pulsate(float elapsedMilliseconds)
		{
			var pulsers = _pulsers.ToArray();
			_pulsers.Clear();
			for (int i = 0; i < pulsers.Length; i++)
				pulsers[i].Pulsate(elapsedMilliseconds);
		}
	}
}
