namespace Evtero.Audio
{
    /// <summary>
    /// One sound source of the audio device that a player feeds with PCM buffers. The stand-in device makes no
    /// sound: a voice counts what it was given (PlayedBytes) in its Format.
    /// </summary>
    public class Voice
    {
        public Voice(AudioFormat format)
        {
            Format = format;
        }

        public AudioFormat Format { get; private set; }

        public long PlayedBytes { get; private set; }

        public void Submit(byte[] buffer, int count)
        {
            PlayedBytes += count;
        }
    }
}
