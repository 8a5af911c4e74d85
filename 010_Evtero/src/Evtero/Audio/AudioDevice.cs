/*
 * Abstract audio output that writes byte buffers in a given format. It has a sound-source count
 * fixed at construction and one mastering voice created along with the device.
 */
using System;

namespace Evtero.Audio
{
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

		public abstract void Write(AudioFormat format, byte[] buffer, int count);

		public abstract void Dispose();
	}
}
