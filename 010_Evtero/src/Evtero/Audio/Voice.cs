/*
 * Writes PCM buffers of one format to an audio device. Each Submit scales the samples by the
 * caller's volume times the device's master volume. Without a device, Submit does nothing.
 */
namespace Evtero.Audio
{
    public class Voice
    {
        private readonly AudioDevice _device;

        public Voice(AudioFormat format, AudioDevice device)
        {
            Format = format;
            _device = device;
        }

        public AudioFormat Format { get; private set; }

        public void Submit(byte[] buffer, int count, float volume)
        {
            if (_device == null)
                return;
            volume *= _device.MasteringVoice.Volume;
            // A combined volume of zero or less drops the buffer entirely. A volume of 1 or more
            // writes the caller's buffer unchanged, without amplification.
            if (volume <= 0f)
                return;
            if (volume < 1f)
                buffer = Scale(buffer, count, volume);
            _device.Write(Format, buffer, count);
        }

        /// <summary>
        /// Returns a new array, so the caller's buffer is never modified. 16-bit data is read as
        /// little-endian signed samples: sample 1000 at volume 0.5 becomes 500. Other widths are
        /// treated as unsigned 8-bit centred on 128: byte 200 at 0.5 becomes 128 + 36 = 164.
        /// </summary>
        private byte[] Scale(byte[] buffer, int count, float volume)
        {
            var scaled = new byte[count];
            if (Format.Bits == 16)
            {
                // A trailing odd byte in 16-bit data is left as zero in the result.
                for (int i = 0; i + 1 < count; i += 2)
                {
                    var sample = (short)(buffer[i] | (buffer[i + 1] << 8));
                    var result = (short)(sample * volume);
                    scaled[i] = (byte)result;
                    scaled[i + 1] = (byte)(result >> 8);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                    scaled[i] = (byte)(128 + (buffer[i] - 128) * volume);
            }
            return scaled;
        }
    }
}
