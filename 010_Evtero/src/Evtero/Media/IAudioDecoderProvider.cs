using System.IO;
using Evtero.Audio;

namespace Evtero.Media
{
    /// <summary>A media provider that makes a decoder for an encoded sound; null when it cannot decode the stream.</summary>
    public interface IAudioDecoderProvider
    {
        IAudioDecoder GetAudioDecoder(Stream stream);
    }
}
