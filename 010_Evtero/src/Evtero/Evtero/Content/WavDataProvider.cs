/*
 * Loads PCM WAV audio. isCompatible probes the first 22 bytes, the constructor parses the header
 * with ReadHeader and then reads the sample bytes, and the interface methods report header fields
 * and a derived duration.
 */
using System;
using System.IO;
using System.Text;

namespace Evtero.Content
{
	public sealed class WavDataProvider : ISoundEffectProvider
	{
		private const int PCM_FORMAT = 0x01;
		private const int STANDART_FORMAT_CHUNK_SIZE = 16;

		private WavHeader header;
		private byte[] data;

		public static bool isCompatible(Stream st)
		{
			byte[] waveDescr = {(byte)'W', (byte)'A', (byte)'V', (byte)'E'};
			// Consumes 22 bytes: the form type sits at offset 8 and the 16-bit audio format at
			// offset 20. A shorter stream gives false.
			byte[] head = new BinaryReader (st, Encoding.UTF8).ReadBytes (22); // up to the audio format field
			bool isComp = head.Length == 22 && BitConverter.ToUInt16 (head, 20) == PCM_FORMAT;

			for (int i = 0; i < 4; i++) {
				isComp = isComp && (head [8 + i] == waveDescr [i]);
			}

			return isComp;
		}

		public WavDataProvider (Stream st)
		{
			// ReadHeader parses from the current position, so the stream must sit at the start of
			// the file, not just past an isCompatible probe.
			header = ReadHeader (st);

			int dataLength = Convert.ToInt32 (header.data_size);
			// Trims the data to whole sample frames: a data size of 1003 with block alignment 4
			// becomes 1000.
			dataLength -= dataLength % header.block_alignment;
			data = new byte[dataLength];
			st.Read (data, 0, dataLength);
		}

		#region ISoundEffectProvider implementation

		public byte[] GetData ()
		{
			return data;
		}

		public int GetChannelsNum ()
		{
			return Convert.ToInt32 (header.channels);
		}

		public int GetBitsPerSample ()
		{
			return Convert.ToInt32 (header.bits_per_sample);
		}

		public int GetSampleRate ()
		{
			return Convert.ToInt32 (header.sample_per_sec);
		}

		public float GetDuration ()
		{
			// Divides bytes by bytes per second: 176400 bytes at 44100 Hz, 2 channels and 16 bits
			// gives 176400 / 176400.0 = 1 second.
			return (float)(header.data_size / (GetSampleRate () * GetChannelsNum () * GetBitsPerSample () / 8.0));
		}

		#endregion

		private static uint data_header = 0x61746164; // "data" LSC

		private static WavHeader ReadHeader (Stream st)
		{
			WavHeader header = new WavHeader ();
			BinaryReader breader = new BinaryReader (st, Encoding.UTF8);

			header.file_description = breader.ReadBytes (4); // "RIFF" 0x52494646 MSC LSC 0x46464952
			header.file_size = breader.ReadUInt32 (); // ChunkSize, uint32
			header.wav_description = breader.ReadBytes (4); // "WAVE" 0x57415645 MSC LSC 0x45564157
			header.format_description = breader.ReadBytes (4); // "fmt " 0x666D7420 MSC LSC 0x20746d66
			header.section_size = breader.ReadUInt32 (); // Subchunk Size, uint32
			header.wave_type = breader.ReadUInt16 (); // Audio format, i.e. PCM = 1
			header.channels = breader.ReadUInt16 ();
			header.sample_per_sec = breader.ReadUInt32 ();
			header.bytes_per_sec = breader.ReadUInt32 ();
			header.block_alignment = breader.ReadUInt16 ();
			header.bits_per_sample = breader.ReadUInt16 ();
			
			// A longer format chunk stores a 2-byte extra-size count, and that many bytes are then
			// skipped.
			if (header.section_size != STANDART_FORMAT_CHUNK_SIZE) {
				
				int i;
				i = breader.ReadInt16 ();
				breader.ReadBytes (i);
			}

			uint data_header = breader.ReadUInt32 ();

			// Each chunk before the data chunk is skipped by reading its 4-byte size and
			// discarding that many bytes.
			while (data_header != WavDataProvider.data_header) {
				int i = breader.ReadInt32 ();
				breader.ReadBytes (i);
				data_header = breader.ReadUInt32 ();
			}

			header.data_description = data_header; // "data" 0x64617461 MSC LSC 0x61746164
			header.data_size = breader.ReadUInt32 ();

			return header;
		}
	}
}
