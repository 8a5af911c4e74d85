using System;

namespace Evtero.Audio
{
    /// <summary>Hands out the platform's audio device's voices to playing players and counts the ones in use.</summary>
    public class VoiceManager
    {
        private readonly IPlatform _platform;
        private int _usedVoicesCount;

        public VoiceManager(IPlatform platform)
        {
            _platform = platform;
        }

        public int UsedVoicesCount
        {
            get { return _usedVoicesCount; }
        }

        public Voice Acquire(AudioFormat format)
        {
            System.Threading.Interlocked.Increment(ref _usedVoicesCount);
            return new Voice(format, Device());
        }

        public void Release(Voice voice)
        {
            if (voice != null)
                System.Threading.Interlocked.Decrement(ref _usedVoicesCount);
        }

        // a platform without sound output (IPlatform's default) gives voices no device
        private AudioDevice Device()
        {
            try
            {
                return _platform.AudioDevice;
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }
    }
}
