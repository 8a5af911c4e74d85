/*
 * Plays the bytes of any stream as raw sound, and is both the decoder and its own provider.
 */
using System.IO;
using Evtero.Audio;
using Evtero.Media;

namespace Renvatra.Tests.EvteroNodes
{
    /// <summary>"PCM" of the stream's bytes as 8 kHz mono 16-bit sound (16000 bytes a second).</summary>
    internal sealed class RawPcmDecoder : IAudioDecoder, IAudioDecoderProvider
    {
        private Stream _stream;
        public AudioFormat Format { get { return new AudioFormat(1, 16, 8000); } }
        public long PcmLength { get { return _stream.Length; } }
        /// <summary>
        /// Bytes over 16000, so a 1600-byte stream lasts 0.1 s.
        /// </summary>
        public double Duration { get { return _stream.Length / 16000.0; } }
        public int Read(byte[] buffer, int offset, int count) { return _stream.Read(buffer, offset, count); }
        public void Dispose() { }
        /// <summary>
        /// Each call keeps the latest stream and rewinds it to the start, and every decoder handed
        /// out is this one instance.
        /// </summary>
        public IAudioDecoder GetAudioDecoder(Stream stream) { _stream = stream; stream.Position = 0; return this; }
    }
}
