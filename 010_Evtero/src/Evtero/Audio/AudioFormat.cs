/*
 * Channels, bit depth and sample rate; BytesPerSecond computes ((Channels * Bits) / 8) *
 * SampleRate in integers, e.g. 2, 16 and 44100 give 176400.
 */
namespace Evtero.Audio
{
	public struct AudioFormat
	{
		public AudioFormat(int channels, int bits, int sampleRate)
		{
			Channels = channels;
			Bits = bits;
			SampleRate = sampleRate;
		}

		public int Channels { get; private set; }

		public int Bits { get; private set; }

		public int SampleRate { get; private set; }

		public int BytesPerSecond
		{
			get { return Channels * Bits / 8 * SampleRate; }
		}
	}
}
