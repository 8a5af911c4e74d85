/*
 * Returns an Ogg Vorbis decoder for a seekable stream that begins with the bytes "OggS", and null
 * for any other stream. The position is reset to 0 before and after the check, so the decoder
 * reads from the start.
 */
using System.IO;
using Evtero.Media;

namespace Evtero.Audio.Ogg
{
    public class OggAudioDecoderProvider : IAudioDecoderProvider
    {
        public IAudioDecoder GetAudioDecoder(Stream stream)
        {
            if (stream == null || !stream.CanSeek)
                return null;
            stream.Position = 0;
            bool ogg = stream.ReadByte() == 'O' && stream.ReadByte() == 'g' && stream.ReadByte() == 'g' && stream.ReadByte() == 'S';
            stream.Position = 0;
            return ogg ? new OggVorbisDecoder(stream) : null;
        }
    }
}
