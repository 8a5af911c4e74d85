/*
 * Plays audio from a URL, optionally looping, with pause, resume and stop, a PlayFinished event,
 * and disposal.
 */
using System;

namespace SYDENOR.Common.Sound
{
    public interface IStreamSoundPlayer: IDisposable
    {
        string Url { get; }
        event Action PlayFinished;

        void Play(bool looping = false);
        void Pause();
        void Resume();
        void Stop();
    }
}
