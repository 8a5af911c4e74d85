/*
 * Hands out Voice objects bound to the platform's audio device. It keeps an atomically updated
 * count of voices acquired but not yet released.
 */
using System;

namespace Evtero.Audio
{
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
            // A null voice leaves the count unchanged.
            if (voice != null)
                System.Threading.Interlocked.Decrement(ref _usedVoicesCount);
        }

        /// <summary>
        /// If the platform throws NotSupportedException, the device is null, and voices built on it
        /// silently ignore Submit.
        /// </summary>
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
