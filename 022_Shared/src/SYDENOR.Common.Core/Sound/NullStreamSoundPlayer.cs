/*
 * Sound player that makes no sound but keeps the playback contract. A one-shot Play raises
 * PlayFinished at once, while a looping Play only reports playing until Pause, Stop or Dispose.
 */
using System;

namespace SYDENOR.Common.Sound
{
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
            // After Dispose, Play does nothing and raises no event.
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
            // Resume leaves IsPlaying as it is.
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
