/*
 * Holds a fully decoded PCM sound in memory together with its format. Read copies the whole input
 * stream into memory, asks the provider for a decoder over that copy, drains the decoder in 16 KB
 * chunks and wraps the bytes in a new resource.
 */
using System.IO;
using Evtero.Media;

namespace Evtero.Audio
{
    public class SoundResource
    {
        public SoundResource(AudioFormat format, byte[] data)
        {
            Format = format;
            Data = data;
        }

        public AudioFormat Format { get; private set; }

        public byte[] Data { get; private set; }

        public double Duration
        {
            // The result is in seconds. For example, 88200 bytes at 44100 bytes per second gives
            // 2.0. A zero or negative rate yields 0 instead of dividing by zero.
            get { return Format.BytesPerSecond > 0 ? (double)Data.Length / Format.BytesPerSecond : 0; }
        }

        public static SoundResource Read(Stream stream, IAudioDecoderProvider decoderProvider)
        {
            // Without a provider, the method returns null before reading the input stream.
            if (decoderProvider == null)
                return null;
            // The input is buffered and rewound so the decoder gets a seekable stream that starts
            // at byte 0, whatever the caller's stream supports.
            var source = new MemoryStream();
            stream.CopyTo(source);
            source.Position = 0;
            using (var decoder = decoderProvider.GetAudioDecoder(source))
            {
                if (decoder == null)
                    return null;
                var pcm = new MemoryStream();
                var buffer = new byte[16384];
                int count;
                while ((count = decoder.Read(buffer, 0, buffer.Length)) > 0)
                    pcm.Write(buffer, 0, count);
                return new SoundResource(decoder.Format, pcm.ToArray());
            }
        }
    }
}
