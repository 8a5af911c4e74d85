namespace Evtero.Audio
{
    /// <summary>Hands out the device's voices to playing players and counts the ones in use.</summary>
    public class VoiceManager
    {
        private int _usedVoicesCount;

        public int UsedVoicesCount
        {
            get { return _usedVoicesCount; }
        }

        public Voice Acquire(AudioFormat format)
        {
            System.Threading.Interlocked.Increment(ref _usedVoicesCount);
            return new Voice(format);
        }

        public void Release(Voice voice)
        {
            if (voice != null)
                System.Threading.Interlocked.Decrement(ref _usedVoicesCount);
        }
    }
}
