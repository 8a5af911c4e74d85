using System;

namespace Evtero.Audio
{
	/// <summary>
	/// The platform's sound output: a mastering voice every sound passes through, and a fixed number of sound sources.
	/// </summary>
	public abstract class AudioDevice : IDisposable
	{
		private readonly AudioVoice _masteringVoice = new AudioVoice();

		protected AudioDevice(int soundSources)
		{
			SoundSources = soundSources;
		}

		public int SoundSources { get; private set; }

		public AudioVoice MasteringVoice
		{
			get { return _masteringVoice; }
		}

		/// <summary>Plays PCM of that format that a voice hands on (at the voice's volume).</summary>
		public abstract void Write(AudioFormat format, byte[] buffer, int count);

		public abstract void Dispose();
	}
}
