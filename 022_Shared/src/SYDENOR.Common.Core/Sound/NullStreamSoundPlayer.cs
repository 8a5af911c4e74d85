using System;

namespace SYDENOR.Common.Sound
{
    /// <summary>
    /// The player StreamSoundPlayerProvider hands out for a sound that could not be loaded (or whose loading was
    /// cancelled): it keeps the sound's address and plays nothing, so a single play is over at once (PlayFinished is
    /// raised); a looping play, which never finishes, raises nothing.
    /// </summary>
    public class NullStreamSoundPlayer : IStreamSoundPlayer
    {
        private bool _disposed;

        public NullStreamSoundPlayer(string url)
        {
            Url = url;
        }

        public string Url { get; }

        public event Action PlayFinished = () => { };

        public bool IsPlaying { get; private set; }

        public void Play(bool looping = false)
        {
            if (_disposed) return;

            IsPlaying = looping;
            if (!looping)
            {
                PlayFinished();
            }
        }

        public void Pause()
        {
            IsPlaying = false;
        }

        public void Resume()
        {
            return;
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        public void Dispose()
        {
            _disposed = true;
            IsPlaying = false;
        }
    }
}
