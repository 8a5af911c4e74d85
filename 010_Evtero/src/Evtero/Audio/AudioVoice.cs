using System;

namespace Evtero.Audio
{
	/// <summary>
	/// A voice of the audio device: what it plays is heard at its volume (0 silent to 1 full).
	/// </summary>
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
