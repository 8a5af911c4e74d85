using System;

namespace Evtero.Audio
{
	/// <summary>
	/// Decodes compressed audio into PCM bytes of its Format.
	/// </summary>
	public interface IAudioDecoder : IDisposable
	{
		AudioFormat Format { get; }

		/// <summary>Decoded length in bytes.</summary>
		long PcmLength { get; }

		/// <summary>Length in seconds.</summary>
		double Duration { get; }

		/// <summary>Decodes up to count bytes into buffer; returns the bytes written, 0 at the end.</summary>
		int Read(byte[] buffer, int offset, int count);
	}
}
