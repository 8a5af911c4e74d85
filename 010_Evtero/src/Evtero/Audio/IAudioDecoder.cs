/*
 * Disposable decoder giving format, PCM length, duration and reads into a byte buffer.
 */
using System;

namespace Evtero.Audio
{
	public interface IAudioDecoder : IDisposable
	{
		AudioFormat Format { get; }

		long PcmLength { get; }

		double Duration { get; }

		int Read(byte[] buffer, int offset, int count);
	}
}
