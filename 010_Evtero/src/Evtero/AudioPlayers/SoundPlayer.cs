/*
 * Plays an in-memory SoundResource. Each Rewind cancels any running playback loop and starts a new
 * one. That loop waits until the player is Playing, submits the whole sound to a voice at once,
 * and then counts down the sound's duration in 10 ms steps while the state stays Playing. When the
 * countdown ends without cancellation, the voice is released and OnEndReached runs on the game
 * thread. OnEndReached either stops the player or, when looping, calls Rewind to start the next
 * run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Audio;

namespace Evtero.AudioPlayers
{
    public class SoundPlayer : AbstractPlayer
    {
        private readonly AudioSupport _audioSupport;
        private readonly IThreadEnvironment _gameThread;
        private readonly SoundResource _sound;
        /// <summary>
        /// This holds the token source of the current playback loop and is replaced on each Rewind.
        /// </summary>
        private CancellationTokenSource _run;

        public SoundPlayer(IPlatform platform, SoundResource sound)
        {
            _audioSupport = AudioSupport.Of(platform);
            _gameThread = platform.GameThreadEnvironment;
            _sound = sound;
        }

        protected override void Rewind()
        {
            if (_sound == null)
                return;
            // The previous loop sees its token cancelled at its next check, and it then skips
            // OnEndReached, so it cannot report an end for the new run.
            if (_run != null)
                _run.Cancel();
            _run = new CancellationTokenSource();
            Run(_run.Token);
        }

        private async void Run(CancellationToken token)
        {
            var step = TimeSpan.FromMilliseconds(10);
            var left = TimeSpan.FromSeconds(_sound.Duration);
            bool started = false;
            Voice voice = null;
            try
            {
                while (!token.IsCancellationRequested)
                {
                    var state = State;
                    // Stopped only ends the loop after playback has started, because Play calls
                    // Rewind while the state is still Stopped.
                    if (state == PlayerState.Disposed || (state == PlayerState.Stopped && started))
                        return;
                    if (state == PlayerState.Playing)
                    {
                        if (!started)
                        {
                            started = true;
                            voice = _audioSupport.VoiceManager.Acquire(_sound.Format);
                            voice.Submit(_sound.Data, _sound.Data.Length, Volume);
                        }
                        // The countdown advances only while Playing, so pausing holds the
                        // remaining time. For example, a 1.5 s sound needs 150 steps of 10 ms.
                        if (left <= TimeSpan.Zero)
                            break;
                        left -= step;
                    }
                    await Task.Delay(step).ConfigureAwait(false);
                }
            }
            finally
            {
                // Release ignores null, so a loop that never started leaves the voice count
                // unchanged.
                _audioSupport.VoiceManager.Release(voice);
            }
            // Cancelled runs (replaced or disposed) return without signalling the end.
            if (!token.IsCancellationRequested)
                await OnGameThread(OnEndReached).ConfigureAwait(false);
        }

        private Task OnGameThread(Action action)
        {
            // Without a game thread environment, the action runs inline on the loop's thread.
            if (_gameThread == null)
            {
                action();
                return Task.CompletedTask;
            }
            return _gameThread.MarshalAsync(action);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _run != null)
                _run.Cancel();
            base.Dispose(disposing);
        }
    }
}
