/*
 * Contract for obtaining an IAudioDecoder for a given Stream.
 */
using System.IO;
using Evtero.Audio;

namespace Evtero.Media
{
    public interface IAudioDecoderProvider
    {
        IAudioDecoder GetAudioDecoder(Stream stream);
    }
}
