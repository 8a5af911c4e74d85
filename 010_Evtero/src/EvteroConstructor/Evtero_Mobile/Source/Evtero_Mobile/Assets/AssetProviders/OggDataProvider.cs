/*
 * Decodes an Ogg Vorbis stream in full at construction into a PCM byte buffer and records its
 * channel count, bit depth, sample rate and duration; the getters only return these stored values.
 * isCompatible checks for the OggS marker in the first four bytes read, which advances the stream.
 */
using System.IO;
using Evtero.Audio.Ogg;

namespace Evtero.Content
{
	internal class OggDataProvider:ISoundEffectProvider
	{
		//пригодные для загрузки данные
		private byte[] buffer;
		//количество каналов в сэмпле
		private int channels;
		//разрядность сэмпла
		private int bitspersample;
		//сэмплрейт
		private int samplerate;
		//длительность сэмпла
		private float duration;
		public static bool isCompatible(Stream st)
		{
			byte[] oggsignature = { (byte)'O', (byte)'g', (byte)'g', (byte)'S' };

			byte[] buf = new byte[4];

			st.Read (buf, 0, 4);

			bool isCmp = true;

			for (int i = 0; i<oggsignature.Length && isCmp != false ; i++)
				isCmp = isCmp && oggsignature[i] == buf[i];

			return isCmp;
		}

		public OggDataProvider (Stream st)
		{
			using(OggVorbisDecoder decoder  = new OggVorbisDecoder(st))
			{

				// The buffer is sized from the decoder's PCM length, and the decoder is disposed
				// once the values have been copied out.
				buffer = new byte[decoder.PcmLength];


				decoder.Read (buffer,0,(int)decoder.PcmLength);

				channels = decoder.Format.Channels;

				bitspersample = decoder.Format.Bits;

				samplerate = decoder.Format.SampleRate;

				duration = (float)decoder.Duration;
			}
		}



		public byte[] GetData ()
		{
				return buffer;
		}

		public int GetChannelsNum ()
		{
			return channels;
		}

		public int GetBitsPerSample ()
		{
			return bitspersample;
		}

		public int GetSampleRate ()
		{
			return samplerate;
		}

		public float GetDuration ()
		{
			return duration;
		}
	}
}
