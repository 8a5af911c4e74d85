/*
 * Voice volume starting at 1 and clamped to the range 0 to 1 on every set.
 */
using System;

namespace Evtero.Audio
{
	public class AudioVoice
	{
		private float _volume = 1f;

		public float Volume
		{
			get { return _volume; }
			set { _volume = Math.Max(0f, Math.Min(1f, value)); }
		}
	}
}
